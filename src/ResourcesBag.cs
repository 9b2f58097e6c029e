using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the resource bag with E while the player is inside the trigger.
/// </summary>
public class ResourcesBag : MonoBehaviour
{
    private string message;
    private bool open;
    public GameObject resourceBag;
    private bool close;
    private bool inside;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (open)
        {
            // open and close alternate so one E press both shows the bag and arms the next press
            // to hide it.
            if (Input.GetKeyDown(KeyCode.E))
            {
                resourceBag.SetActive(true);
                open = false;
                close = true;
            }
        }
        else if (close)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                resourceBag.SetActive(false);
                open = inside;
                close = false;
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "player")
        {
            open = true;
            inside = true;
            message = "Press E to open the resource bag";
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Leaving turns off open but not close, so E can still hide an opened bag from outside the
        // trigger; hiding it there does not arm the next press.
        open = false;
        inside = false;
    }
    private void OnGUI()
    {
        if (open)
        {
            GUI.Label(new Rect(Screen.width / 2 - 100, 50, 200, 50), message);
        }
    }
}
