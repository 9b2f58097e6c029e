/*
 * Added at runtime to a broken chair or table. When a collider enters its trigger, it checks the
 * selected tool in a tagged dropdown and the shared resource counts, then sets a prompt. While the
 * fix flag holds, pressing F destroys the object, and leaving the trigger clears both flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepairItem : MonoBehaviour
{
    private Dropdown hammer;
    public bool contact;
    private string message;
    private bool fix;
    // Start is called before the first frame update
    void Start()
    {
        hammer = gameObject.AddComponent<Dropdown>();
        // The reference kept is the dropdown on the object tagged "dropdown"; its selected option
        // text is compared with "Hammer".
        hammer=GameObject.FindGameObjectWithTag("dropdown").GetComponent<Dropdown>();
    }

    // Update is called once per frame
    void Update()
    {
        if(fix && Input.GetKeyDown(KeyCode.F))
        {
            // Destroy removes the whole repaired object, and this component with it.
            Destroy(gameObject);
        }
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if(gameObject.tag=="brokenChair")
        {
            // A chair needs the entering object tagged player, Hammer selected, and a count of at
            // least 3 at index 0 (screws) in GetObjects.
            if (other.gameObject.tag == "player" && hammer.options[hammer.value].text =="Hammer"  && GetObjects.numberObjects[0]>=3)
            {
                fix = true;
                message = "Press F to fix the chair";
            }
            else
            {
                contact = true;
                message = "You need the hammer and 3 screw to fix the chair";
            }
        }
        else if (gameObject.tag == "brokenTable")
        {
            // A table needs Hammer selected plus at least 1 at index 0 and at least 3 at index 1
            // (planks).
            if (other.gameObject.tag == "player" && hammer.options[hammer.value].text == "Hammer" && GetObjects.numberObjects[0]>=1 && GetObjects.numberObjects[1]>=3)
            {
                fix = true;
                message = "Press F to fix the table";
            }
            else
            {
                contact = true;
                message = "You need the hammer, 1 screw and 3 planks to fix the table";
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Clearing both flags hides the prompt in OnGUI and stops F from destroying the object.
        contact = false;
        fix = false;
    }
    private void OnGUI()
    {
        if (contact||fix)
        {
            GUI.Label(new Rect(Screen.width / 2 - 100, 50, 200, 50), message);
        }
    }
}
