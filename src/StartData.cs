using UnityEngine;

/// <summary>
/// Holds a FileManager reference and does no work in Start.
/// </summary>
public class StartData : MonoBehaviour
{
    public FileManager fileManager;

    // Use this for initialization
    void Start () {
    }
}
