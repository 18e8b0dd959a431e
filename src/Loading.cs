/*
 * Starts loading the GamePlay scene asynchronously. Until the switch, each frame grows one image's
 * fill and spins another image.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
	public GameObject LoadingImage;
    AsyncOperation async;

	public Image Roation;

	void Start()
	{
		async = SceneManager.LoadSceneAsync("GamePlay");
	}

	void Update()
	{
		LoadingImage.GetComponent<Image>().fillAmount +=.3f*Time.deltaTime;
		Roation.transform.Rotate(Vector3.back*Time.deltaTime*120);

	}
}
