using GorillaAPI;
using UnityEngine;

/// <summary>
/// Only holds a TempBullet reference for other scripts to set.
/// </summary>
public class FxController : MonoBehaviour
{
    [HideInInspector] public GameObject TempBullet;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
