/*
 * Turns a press-and-drag of the pointer into player movement and aim data. ToPointerDown sets i to
 * 2, stops three guns and sets the time speed, then Update takes the first ray hit as start point
 * a and keeps updating the current point b, the angle and distance, and slides Player sideways
 * toward b. ToPointerUp clears i and restarts the guns, and Update turns TimeSp into the time
 * scale unless TimeStop is set.
 */
using UnityEngine;
public class Controller : MonoBehaviour {
    public int i;
    public Vector2 a;
    public Vector2 b;
    public Vector2 AandB;
    public float AB;
    public double ABd;
    public float ABf;
    public Ray mouseRay1;
    public RaycastHit rayHit;
    public float posX;
    public float posY;
    public float posZ;
    public bool arrowShot;
    public float angleZ;
    public int Pgo;
    public GameObject MainCameraG;
    public GameObject Player;
    public GameObject GL1;
    public GameObject GL2;
    public GameObject GL3;
    public GameObject GL4;
    public bool TimeStop;
    public float TimeSp;
    public GameObject[] Gun;
    // Start is called before the first frame update
    void Start () {
        Input.multiTouchEnabled = true;
    }

    // Update is called once per frame
    void Update () {

        if (TimeStop == false) {


            // Only the exact values 1 and 0.5 change the time scale; any other TimeSp leaves it as
            // it was.
            if (TimeSp == 1) {
                Time.timeScale = 1f;
            } else if (TimeSp == 0.5f) {
                Time.timeScale = 0.5f;
            }


        }
        if (i >= 1) {
            // The raycast runs before the i == 2 check, so start point a comes from this frame's
            // hit. With no hit within 1000 units, or while arrowShot is true, the last position is
            // reused.
            mouseRay1 = Camera.main.ScreenPointToRay (Input.mousePosition);
            if (Physics.Raycast (mouseRay1, out rayHit, 1000) && arrowShot == false) {
                posX = rayHit.point.x;
                posY = rayHit.point.y;
            }

            if (i == 2) {
                a = new Vector2 (posX, posY);
                Pgo = 1;
                i = 1;
            }

            b = new Vector2 (posX, posY);
            AandB = new Vector2 (b.x - a.x, b.y - a.y);
            // Angle in degrees from a to b: a = (0,0) and b = (1,1) give 45, and ABf gives about
            // 1.414.
            AB = Mathf.Atan2 (AandB.y, AandB.x) * 180 / Mathf.PI;
            ABf = Vector2.Distance (a, b);
            // Only x follows the pointer, at up to 300 units per second.
            Player.transform.position = Vector3.MoveTowards (Player.transform.position, new Vector3 (b.x, Player.transform.position.y, Player.transform.position.z), Time.deltaTime * 300);
        }



    }

    public void ToPointerDown () {


        TimeSp = 1f;
        Gun[0].gameObject.GetComponent<C01_Gun> ().Stop = true;
        Gun[1].gameObject.GetComponent<C01_Gun> ().Stop = true;
        Gun[2].gameObject.GetComponent<C01_Gun> ().Stop = true;
        // Only the first press swaps GL1 for GL2 and sets GamePlayB on the camera's Gameplay
        // component.
        if (GL1.gameObject.active == true) {
            GL1.gameObject.SetActive (false);
            GL2.gameObject.SetActive (true);
            gameObject.GetComponent<Transform> ().localScale = new Vector3 (1, 2, 1);
            MainCameraG.GetComponent<Gameplay> ().GamePlayB = true;

        }
        i = 2;
        gameObject.transform.localScale = new Vector3 (1, 5, 1);
        mouseRay1 = Camera.main.ScreenPointToRay (Input.mousePosition);
    }
    public void ToPointerUp () {

        TimeSp = 0.5f;
        Gun[0].gameObject.GetComponent<C01_Gun> ().Stop = false;
        Gun[1].gameObject.GetComponent<C01_Gun> ().Stop = false;
        Gun[2].gameObject.GetComponent<C01_Gun> ().Stop = false;
        i = 0;
        Pgo = 0;
        gameObject.transform.localScale = new Vector3 (1, 2, 1);
    }
}
