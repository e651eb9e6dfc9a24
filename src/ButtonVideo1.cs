/*
 * Component whose Start is empty, so it adds no behaviour.
 */
using UnityEngine;

public class ButtonVideo1 : MonoBehaviour
{
    void Start()
    {
    }
}
