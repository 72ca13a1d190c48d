using UnityEngine;

public class C01_Gun : MonoBehaviour
{
    public bool Stop;
    public float ATK;
    public float hSliderValue;
    float Shots;

    // Update is called once per frame
    void Update()
    {
        if (Stop)
        {
            return;
        }
        // hSliderValue is shots per second of scaled time; each shot hits the nearest rock above
        // the gun whose width covers the gun's x, and is lost when there is none.
        Shots += Time.deltaTime * hSliderValue;
        for (; Shots >= 1; Shots -= 1)
        {
            C_02_HP Target = null;
            foreach (C_02_HP R in FindObjectsOfType<C_02_HP>())
            {
                float DX = R.transform.position.x - transform.position.x;
                float DY = R.transform.position.y - transform.position.y;
                if (DY > 0 && Mathf.Abs(DX) <= R.transform.localScale.x / 2 && (Target == null || DY < Target.transform.position.y - transform.position.y))
                {
                    Target = R;
                }
            }
            if (Target != null)
            {
                Target.Hp -= ATK;
            }
        }
    }
}
