using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading screen: once it has shown for a frame it loads the named scene.
/// </summary>
public class Loading : MonoBehaviour
{
	public void levelName (string name)
	{
		StartCoroutine (load (name));
	}

	IEnumerator load (string name)
	{
		yield return null;
		SceneManager.LoadScene (name);
	}
}
