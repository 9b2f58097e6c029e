/*
 * Handles a button that moves selected resources into inventory slots. On each click it reads
 * seven dropdown counts, sums them and counts the slots tagged "Empty". If the sum is over four,
 * or over the number of empty slots, it only sets a message. Otherwise each requested item fills
 * one empty slot and raises the shared static per-kind count, and screws and planks also set the
 * slot's sprite. OnGUI draws the message while any of the three state flags is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetObjects : MonoBehaviour
{
    //cosas que se pueden obtener
    public Button getObjects;
    public Dropdown screw;
    public Dropdown plank;
    public Dropdown glue;
    public Dropdown bolts;
    public Dropdown pipe;
    public Dropdown cables;
    public Dropdown nails;
    public List<GameObject> objects;
    public Sprite screwImage;
    public Sprite plankImage;
    private int total;
    private int empty;
    private bool slotFilled;
    private string message;
    private List<int> differentObjects;
    private bool emptyFirst;
    private bool muchObjects;
    private bool nothing;
    /// <summary>
    /// Static counts are indexed in the order the dropdowns are read: 0 screw, 1 plank, 2 glue, 3
    /// bolts, 4 pipe, 5 cables, 6 nails. RepairItem reads indices 0 and 1, and DestoyResource
    /// zeroes them all.
    /// </summary>
    public static int[] numberObjects=new int[7];
    // Start is called before the first frame update
    void Start()
    {
        differentObjects = new List<int>();
        total = 0;
        empty = 0;
        // TaskOnClick then runs once for every press of the button.
        getObjects.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void TaskOnClick()
    {
        // Each option's text is parsed as an integer and added both to the total and to the list,
        // so the list index matches the numberObjects index.
        total += int.Parse(screw.options[screw.value].text);
        differentObjects.Add(int.Parse(screw.options[screw.value].text));

        total += int.Parse(plank.options[plank.value].text);
        differentObjects.Add(int.Parse(plank.options[plank.value].text));

        total += int.Parse(glue.options[glue.value].text);
        differentObjects.Add(int.Parse(glue.options[glue.value].text));

        total += int.Parse(bolts.options[bolts.value].text);
        differentObjects.Add(int.Parse(bolts.options[bolts.value].text));

        total += int.Parse(pipe.options[pipe.value].text);
        differentObjects.Add(int.Parse(pipe.options[pipe.value].text));

        total += int.Parse(cables.options[cables.value].text);
        differentObjects.Add(int.Parse(cables.options[cables.value].text));

        total += int.Parse(nails.options[nails.value].text);
        differentObjects.Add(int.Parse(nails.options[nails.value].text));

        //mirar cuantos espacios estan vacios

        for (int i = 0; i < objects.Count; i++)
        {
            // The empty count builds up during this click and is reset at the end of it.
            if (objects[i].gameObject.tag == "Empty")
            {
                empty++;
            }
        }
        //mostrar un mensaje en un if y en un else 

        if (total > 4)
        {

            // Reached when more than four items are requested, e.g. 2 screws plus 3 planks gives
            // 5.
            muchObjects = true;
            emptyFirst = false;
            nothing = false;
            message = "You have selected too much objects";

        }
        else if (total < 5 && total > empty)
        {
            // Reached when the request fits the limit but not the free slots, e.g. 3 items with
            // only 2 empty slots.
            emptyFirst = true;
            muchObjects = false;
            nothing = false;

            message = "You have to empty your inventory first";
            //not all empty
        }
        else if (total < 5 && total <= empty)
        {
            // The message is a single space, so the label is still drawn but shows nothing
            // visible.
            emptyFirst = false;
            muchObjects = false;
            nothing = true;
            message = " ";
            //mirar las que estan libres y dentro ponerle lo que yo quiero
            for (int i = 0; i < total; i++)
            {
                // Each outer pass fills exactly one empty slot, and slotFilled stops later slots
                // in the same pass from being taken.
                slotFilled = false;
                for (int k = 0; k < objects.Count; k++)
                {
                    if (!slotFilled && objects[k].gameObject.tag == "Empty")
                    {
                        for (int j = 0; j < differentObjects.Count; j++)
                        {
                            
                            // The first kind that still has items left is placed, so kinds go in
                            // dropdown order: 1 screw and 2 planks fill three slots as screw,
                            // plank, plank.
                            if (differentObjects[j] >= 1)
                            {
                                numberObjects[j]++;
                                differentObjects[j]--;
                                if(j==0)
                                {
                                    // Only screws and planks have sprites here; for any other kind
                                    // the slot image stays as it was, but the slot is still marked
                                    // Full.
                                    objects[k].gameObject.GetComponent<Image>().sprite = screwImage;
                                }
                                else if (j == 1)
                                {
                                    objects[k].gameObject.GetComponent<Image>().sprite = plankImage;
                                }
                                break;
                            }
                        }
                        slotFilled = true;
                        // Tagging the slot Full makes later passes and later clicks skip it;
                        // DestoyResource sets the tag back to Empty.
                        objects[k].gameObject.tag = "Full";
                        
                    }
                }

            }
        }
        
        // These per-click values start fresh on the next click, while numberObjects keeps its
        // counts across clicks.
        empty = 0;
        total = 0;
        differentObjects.Clear();
        Debug.Log(numberObjects[3]);
    }
    private void OnGUI()
    {
        if (muchObjects || emptyFirst || nothing)
        {
            // The 200-wide label is centred horizontally, 80 px from the top.
            GUI.Label(new Rect(Screen.width / 2 - 100, 80, 200, 50), message);
        }
    }


}
