/*
 * Keeps its GameObject alive across scene loads, starting from Awake.
 */
using UnityEngine;

public class NonDestroyable : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
