/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_FogGame : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
