using UnityEngine;

public class escreen : MonoBehaviour
{
    public GameObject E;
    private bool open = false;
    public bool eledoor=false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Once set, eledoor stays true; elctridoor reads it every frame to open the door.
        if(Input.GetKeyDown(KeyCode.E) && open==true)
        {
            eledoor = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            E.SetActive(true);
            open = true;
        }
    }

    //离开触发器范围时调用
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {

            E.SetActive(false);
            open = false;
        }
    }
}
