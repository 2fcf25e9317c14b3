using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// UI hook that returns to build index 0.
/// </summary>
public class end : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }


    void Update()
    {

    }

    public void BackMain()
    {

        SceneManager.LoadScene(0);

    }
}
