/*
 * At start, gives each room in the list a different one of four fixed positions, picking indices
 * at random and redrawing any index already used.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomsPosition : MonoBehaviour
{
    public List<GameObject> rooms;
    private List<Vector3> roomsPositions=new List<Vector3>();
    private List<int> previousNumbers=new List<int>();
    private int random;
    private bool isUsed;
    private void Start()
    {
        roomsPositions.Add(new Vector3(0,2.21f,0));
        roomsPositions.Add(new Vector3(0,2.21f,7.47f));
        roomsPositions.Add(new Vector3(7.57f,2.21f,7.47f));
        roomsPositions.Add(new Vector3(7.57f,2.21f,0));
        // Each room takes one pass, and the position index drawn for it is recorded in
        // previousNumbers.
        for (int i=0;i<rooms.Count;i++)
        {
            // The loop redraws until it gets an index not yet used, so 4 rooms end up with some
            // order such as 2, 0, 3, 1.
            do
            {
                isUsed = false;
                random = Random.Range(0, rooms.Count);
                // On the first room nothing has been used yet, so the first draw is always
                // accepted.
                if (previousNumbers.Count>0)
                {
                    for(int j = 0; j < previousNumbers.Count; j++)
                    {
                        if(previousNumbers[j]==random)
                        {
                            isUsed = true;
                        }
                    }
                }
                else
                {
                    isUsed = false;
                }
            }
            while (isUsed);
            previousNumbers.Add(random);
            Debug.Log(i);
            
            // Room i is moved to the position at the drawn index.
            rooms[i].transform.position = roomsPositions[random];
        }
    }
}
