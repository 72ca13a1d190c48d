using UnityEngine;
using UnityEngine.UI;
public class FireATK12345 : MonoBehaviour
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
        float Firepattk = PlayerPrefs.GetFloat("FireATK")*100;
        if (I == 1)
        {
            NO = 10;
        }
        else if (I == 10)
        {
            // The saved value is scaled by 100, so 1.23 gives 123: I=10 shows 3, I=100 shows 2 and
            // I=1000 shows 1.
            NO =(int)( Firepattk % 10);
        }
        else if (I == 100)
        {
            NO = (int)((Firepattk % 100) / 10);  
        }
        else if (I == 1000)
        {
            NO = (int)((Firepattk % 1000) /100);  
        }
        else if (I == 10000)
        {
            NO = (int)((Firepattk % 10000) / 1000);
        }
        gameObject.GetComponent<SpriteRenderer>().sprite = Sprite12345[NO];
    }
}
