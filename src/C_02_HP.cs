using UnityEngine;

public class C_02_HP : MonoBehaviour
{
    public float Hp;
    public float MaxHp;
    public int New;

    // Update is called once per frame
    void Update()
    {
        if (Hp <= 0)
        {
            // A destroyed rock gives back its units of the wave budget, the costs that CallingA
            // charges: they come off the wave and are paid as coins.
            int Units = 1;
            if (gameObject.name == "rock2")
            {
                Units = 3;
            }
            else if (gameObject.name == "rock3")
            {
                Units = 7;
            }
            Camera.main.GetComponent<Gameplay>().BeingRock -= Units;
            PlayerPrefs.SetInt("S", PlayerPrefs.GetInt("S") + Units);
            Destroy(gameObject);
        }
    }
}
