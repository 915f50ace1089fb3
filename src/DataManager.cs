/*
 * Empty scene component declaring only an empty public constructor.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public DataManager()
    {
    }
}
