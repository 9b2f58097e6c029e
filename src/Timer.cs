using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shrinks the bar from full to empty over maxhp seconds.
/// </summary>
public class Timer : MonoBehaviour
{
    public Image healthBar;
    public float hp;
    public float timeLeft = 60;
    public float maxhp = 60;
    // Start is called before the first frame update
    void Start()
    {
        hp=maxhp;

    }

    // Update is called once per frame
    void Update()
    {
        timeLeft -= Time.deltaTime;
        // Clamp keeps hp within 0 to maxhp; e.g. after 15 s of 60 the bar's x scale is 0.75.
        hp = Mathf.Clamp(hp-Time.deltaTime,0,maxhp);
        healthBar.transform.localScale = new Vector2(hp/maxhp,1);
        // timeLeft runs separately from hp, so changing maxhp doesn't change when this fires.
        if (timeLeft < 0)
        {
            Debug.Log("Fin del juego");
        }
    }
}
