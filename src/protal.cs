/*
 * When a Player-tagged collider enters the trigger, starts an async load of the scene at
 * sceneIndex and shows a loading panel whose slider and percentage text follow progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class protal : MonoBehaviour
{
    public int sceneIndex;
    public GameObject loadingScene;
    public Slider slider;
    public Text text;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")) 
            StartCoroutine(AsyncLoadLevel(sceneIndex));
    }
    IEnumerator AsyncLoadLevel(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        loadingScene.SetActive(true);
        while (operation.isDone == false)
        {
            // Loading holds at 0.9 before activation, so dividing by 0.9 gives 0..1, and 0.9 reads
            // as 100%.
            float progress = operation.progress / 0.9f;
            slider.value = progress;
            text.text = Mathf.FloorToInt(progress * 100) + "%";
            yield return null;
        }
    }
}
