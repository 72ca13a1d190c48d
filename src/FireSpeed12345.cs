using UnityEngine;

public class FireSpeed12345 : MonoBehaviour
{
    public int I;
    public int NO;
    public Sprite[] Sprite12345;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (I == 1)
        {
            // For a saved 345, I=1 shows 5, I=10 shows 4 and I=100 shows 3.
            NO = PlayerPrefs.GetInt("FireSpeed") % 10;
        }
        else if (I == 10)
        {
            NO = (PlayerPrefs.GetInt("FireSpeed") % 100)/10;
        }
        else if (I == 100)
        {
            NO = (PlayerPrefs.GetInt("FireSpeed") % 1000) / 100;
        }
        else if (I == 1000)
        {
            NO = (PlayerPrefs.GetInt("FireSpeed") % 10000) / 1000;
        }
        else if (I == 10000)
        {
            NO = (PlayerPrefs.GetInt("FireSpeed") % 100000) / 10000;
        }
        gameObject.GetComponent<SpriteRenderer>().sprite = Sprite12345[NO];
    }
}
