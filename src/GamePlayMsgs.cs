/*
 * Shows a timed banner: setMsg fills in the text and strip colour, Start fires the Start trigger,
 * and after 2 s Finish fires, with the object destroyed 2 s later.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayMsgs : MonoBehaviour
{
	public Text TitleOfMsg;
	public Image strip;
	private Animator anim;
	private void Start()
	{
		this.anim = base.GetComponent<Animator>();
		this.anim.SetTrigger("Start");
		base.StartCoroutine(this.goOffScreen());
	}
	private IEnumerator goOffScreen()
	{
		yield return new WaitForSeconds(2f);
		this.anim.SetTrigger("Finish");
		yield return new WaitForSeconds(2f);
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void Update()
	{
	}
	public void setMsg(string title, Color colorOfImage)
	{
		this.TitleOfMsg.text = title;
		this.strip.color = colorOfImage;
	}
}
