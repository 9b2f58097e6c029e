using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Right-click anywhere empties this slot and zeroes every carried count, not just this slot's.
/// </summary>
public class DestoyResource : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            gameObject.tag = "Empty";
            gameObject.GetComponent<Image>().sprite = null;
            // numberObjects is static and shared, so this reset reaches every RepairItem check.
            for(int i = 0; i < GetObjects.numberObjects.Length; i++)
            {
                GetObjects.numberObjects[i] = 0;
            }            
        }
    }
}
