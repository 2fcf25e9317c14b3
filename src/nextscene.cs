/*
 * Trigger that, when an object tagged light enters, loads scene sceneIndex asynchronously and
 * shows loadingScene with its progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class nextscene : MonoBehaviour
{
  public int sceneIndex;
  public GameObject loadingScene;
  public Slider slider;
  public  Text text;

  private void OnTriggerEnter2D(Collider2D other)
  {
    if (other.gameObject.CompareTag("light"))
    {
      StartCoroutine(AsyncLoadLevel(sceneIndex));
    }
  }

  IEnumerator AsyncLoadLevel(int sceneIndex)
  {
    AsyncOperation  operation =SceneManager.LoadSceneAsync(sceneIndex);
    loadingScene.SetActive(true);
    while(!operation.isDone)
    {
      // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9 maps it
      // to 0 to 1; e.g. 0.45 shows 50%.
      float progress=operation.progress/0.9f;
      slider.value=progress;
      text.text=Mathf.FloorToInt(progress*100).ToString()+"%";
      yield return null;
    }
  }
}
