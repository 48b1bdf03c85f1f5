using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

#if UNITY_EDITOR
using UnityEditor;
#endif

#pragma warning disable 109

public class Map_MonsterTunnel2 : MonoBehaviour
{
    public static int ID_Num;

    public static bool ID_1_on = false;
    public static bool ID_1_out = false;
    float ID_1_timer = 0f;

    public static bool ID_2_on = false;
    public static bool ID_2_out = false;
    float ID_2_timer = 0f;

    public static bool ID_3_on = false;
    public static bool ID_3_out = false;
    float ID_3_timer = 0f;

    public static bool ID_4_on = false;
    public static bool ID_4_out = false;
    float ID_4_timer = 0f;

    public static bool ID_5_on = false;
    public static bool ID_5_out = false;
    float ID_5_timer = 0f;

    public static bool ID_6_on = false;
    public static bool ID_6_out = false;
    float ID_6_timer = 0f;

    public static bool ID_7_on = false;
    public static bool ID_7_out = false;
    float ID_7_timer = 0f;

    public static bool ID_8_on = false;
    public static bool ID_8_out = false;
    float ID_8_timer = 0f;

    public static bool ID_9_on = false;
    public static bool ID_9_out = false;
    float ID_9_timer = 0f;

    void Start()
    {
        Firing = false;
        ID_1_on = false;
        ID_1_out = false;
        ID_1_timer = 0f;
        ID_2_on = false;
        ID_2_out = false;
        ID_2_timer = 0f;
        ID_3_on = false;
        ID_3_out = false;
        ID_3_timer = 0f;
        ID_4_on = false;
        ID_4_out = false;
        ID_4_timer = 0f;
        ID_5_on = false;
        ID_5_out = false;
        ID_5_timer = 0f;
        ID_6_on = false;
        ID_6_out = false;
        ID_6_timer = 0f;
        ID_7_on = false;
        ID_7_out = false;
        ID_7_timer = 0f;
        ID_8_on = false;
        ID_8_out = false;
        ID_8_timer = 0f;
        ID_9_on = false;
        ID_9_out = false;
        ID_9_timer = 0f;
    }                           

	void Update ()
    {
                                                       
    }

    void LateUpdate()
    {
        if (UI_fire.UI_open == false)
        {
            if (ID_1_on == true)
            {
                ID_1_timer += Time.deltaTime;

                if (ID_1_timer >= 10f)
                {
                    ID_1_timer = 0f;
                    ID_1_out = true;
                }
            }

            if (ID_2_on == true)
            {
                ID_2_timer += Time.deltaTime;

                if (ID_2_timer >= 10f)
                {
                    ID_2_timer = 0f;
                    ID_2_out = true;
                }
            }

            if (ID_3_on == true)
            {
                ID_3_timer += Time.deltaTime;

                if (ID_3_timer >= 10f)
                {
                    ID_3_timer = 0f;
                    ID_3_out = true;
                }
            }

            if (ID_4_on == true)
            {
                ID_4_timer += Time.deltaTime;

                if (ID_4_timer >= 10f)
                {
                    ID_4_timer = 0f;
                    ID_4_out = true;
                }
            }

            if (ID_5_on == true)
            {
                ID_5_timer += Time.deltaTime;

                if (ID_5_timer >= 10f)
                {
                    ID_5_timer = 0f;
                    ID_5_out = true;
                }
            }

            if (ID_6_on == true)
            {
                ID_6_timer += Time.deltaTime;

                if (ID_6_timer >= 10f)
                {
                    ID_6_timer = 0f;
                    ID_6_out = true;
                }
            }

            if (ID_7_on == true)
            {
                ID_7_timer += Time.deltaTime;

                if (ID_7_timer >= 10f)
                {
                    ID_7_timer = 0f;
                    ID_7_out = true;
                }
            }

            if (ID_8_on == true)
            {
                ID_8_timer += Time.deltaTime;

                if (ID_8_timer >= 10f)
                {
                    ID_8_timer = 0f;
                    ID_8_out = true;
                }
            }

            if (ID_9_on == true)
            {
                ID_9_timer += Time.deltaTime;

                if (ID_9_timer >= 10f)
                {
                    ID_9_timer = 0f;
                    ID_9_out = true;
                }
            }
        }
    }

    public static bool Firing = false;
}
