/*
 * Loads a scene asynchronously by build index while a loading panel's slider and percentage text
 * track progress; QuitGame exits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Transition : MonoBehaviour
{
    public GameObject loadingScene;
    public Slider slider;
    public Text text;
    void Start()
    {
        loadingScene.SetActive(false);
    }

    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(AsyncLoadLevel(sceneIndex));
    }
    IEnumerator AsyncLoadLevel(int sceneIndex)
    {
        
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        loadingScene.SetActive(true);
        while (operation.isDone == false)
        {
            // Async progress holds at 0.9 until activation, so dividing by 0.9 maps it to 0..1.
            // For example, 0.45 shows as 50%.
            float progress = operation.progress / 0.9f;
            slider.value = progress;
            text.text = Mathf.FloorToInt(progress * 100) + "%";
            yield return null;
        }
    }
    public void QuitGame()
    {
        Application.Quit();
    }
}
