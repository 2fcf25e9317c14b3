/*
 * Escape pauses the game by setting timeScale to 0 and showing the play object; begin restores
 * timeScale 1 and hides it.
 */
using UnityEngine;

public class StopGame : MonoBehaviour
{
    public GameObject play;
    void Start()
    {
        play.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale = 0;
            play.SetActive(true);
        }
    }
    public void begin()
    {
        Time.timeScale = 1;
        play.SetActive(false);
    }
}
