/*
 * Floats a TextMesh upward from where it starts and fades it out by elapsed time. Start records
 * the targets, and each FixedUpdate moves toward them in the pattern chosen by Num.
 */
using UnityEngine;
using System;

public class BeHit_Num_move : MonoBehaviour
{
    public int Num;
    

    private float X_max;
    private float Y_max;
    private float timer;
    int leftORright;
    void Start()
    {
        Y_max = this.transform.localPosition.y + 1;
        X_max = this.transform.localPosition.x;
        // Range(0, 2) excludes 2, so this is 0 or 1 with equal chance.
        leftORright = UnityEngine.Random.Range(0, 2);
    }
    void FixedUpdate()
    {
        switch (Num)
        {
            case 0:
                switch (leftORright)
                {
                    // Here x already equals X_max, so it stays put while y rises 0.5 at 2 units
                    // per second.
                    case 0:
                        this.transform.localPosition = new Vector3(Mathf.MoveTowards(
                            this.transform.localPosition.x, X_max, UnityEngine.Time.deltaTime * 1),
                            Mathf.MoveTowards(this.transform.localPosition.y, Y_max - 0.5f, UnityEngine.Time.deltaTime * 2),
                            this.transform.localPosition.z);
                        break;
                    // A negative step makes MoveTowards move away from X_max, so x drifts by -1
                    // unit per second.
                    default:
                        this.transform.localPosition = new Vector3(Mathf.MoveTowards(
                            this.transform.localPosition.x, X_max, UnityEngine.Time.deltaTime * -1),
                            Mathf.MoveTowards(this.transform.localPosition.y, Y_max - 0.5f, UnityEngine.Time.deltaTime * 2),
                            this.transform.localPosition.z);
                        break;
                }
                break;
            // Num 1 rises the full unit to Y_max at 1 unit per second; any other Num never moves.
            case 1:
                this.transform.localPosition = new Vector3(this.transform.localPosition.x,
                          Mathf.MoveTowards(this.transform.localPosition.y, Y_max, UnityEngine.Time.deltaTime * 1),
                          this.transform.localPosition.z);
                break;
        }



        timer += Time.deltaTime;
        // Alpha is 1 - timer, so the text is fully transparent after one second.
        GetComponent<TextMesh>().color = new Color(GetComponent<TextMesh>().color.r,
            GetComponent<TextMesh>().color.g,
            GetComponent<TextMesh>().color.b, 1 - timer);
    }
}
