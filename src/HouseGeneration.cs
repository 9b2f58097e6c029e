/*
 * When the scene starts, moves the main camera and the player to one of four randomly chosen
 * positions. The position lists and the chosen index are exposed through static members for other
 * code.
 */
using System.Collections.Generic;
using UnityEngine;

public class HouseGeneration : MonoBehaviour
{
    /// <summary>
    /// Start rebuilds these static lists, so each instance that runs Start replaces them.
    /// </summary>
    public static List<Vector3> CamPositions { get; set; }
    public static List<Vector3> PlayerPositions { get; set; }
    private int startPos;
    public GameObject player;
    public static int currentPos = 0;
    // Start is called before the first frame update
    void Start()
    {
        CamPositions = new List<Vector3>();
        PlayerPositions = new List<Vector3>();
        // Each camera position keeps the camera's current height, sets x to ±5 and shifts z by ±5
        // from where the scene placed it.
        CamPositions.Add(new Vector3(5, Camera.main.transform.position.y, Camera.main.transform.position.z-5));
        CamPositions.Add(new Vector3(-5, Camera.main.transform.position.y, Camera.main.transform.position.z - 5));
        CamPositions.Add(new Vector3(5, Camera.main.transform.position.y, Camera.main.transform.position.z + 5));
        CamPositions.Add(new Vector3(-5, Camera.main.transform.position.y, Camera.main.transform.position.z + 5));
        // Player positions are listed in the same order as the camera positions, so one index
        // pairs them: index 2 puts the player at (5,0,5) and the camera at x 5, z + 5.
        PlayerPositions.Add(new Vector3(5,0,-5));
        PlayerPositions.Add(new Vector3(-5, 0, -5));
        PlayerPositions.Add(new Vector3(5, 0, 5));
        PlayerPositions.Add(new Vector3(-5, 0, 5));
        // The int overload of Random.Range excludes its upper bound, so the index is 0 to 3.
        startPos = Random.Range(0, CamPositions.Count);
        currentPos = startPos;
        Debug.Log("start "+ currentPos);
        Camera.main.transform.position = CamPositions[startPos];
        player.transform.position = PlayerPositions[startPos];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
