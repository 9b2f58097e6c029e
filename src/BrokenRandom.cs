/*
 * At scene start, picks one "table"-tagged object and one "chair"-tagged object at random, retags
 * each as broken and attaches a RepairItem so the player can fix it later.
 */
using UnityEngine;

public class BrokenRandom : MonoBehaviour
{
    private GameObject[] breakableTables= new GameObject[10];
    private GameObject[] breakableChairs = new GameObject[10];
    private int maxBrokenChairs=1;
    private int maxBrokenTables = 1;
    private int randomChair;
    private int randomTable;

    // Start is called before the first frame update
    void Start()
    {
        breakableTables = GameObject.FindGameObjectsWithTag("table");
        Debug.Log(breakableTables.Length);
        //Chairs
        breakableChairs = GameObject.FindGameObjectsWithTag("chair");
        // The int overload of Random.Range excludes its upper bound, so with 5 chairs the index is
        // 0 to 4.
        randomChair= Random.Range(0, breakableChairs.Length);
        randomTable= Random.Range(0, breakableTables.Length);
        // RepairItem reads this tag on trigger contact to choose between the table and chair
        // requirements.
        breakableTables[randomTable].tag = "brokenTable";
        breakableTables[randomTable].AddComponent<RepairItem>();
        breakableChairs[randomChair].tag = "brokenChair";
        breakableChairs[randomChair].AddComponent<RepairItem>();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
     
}
