using UnityEngine;

/// <summary>
/// Keeps the camera behind and above the rider set as target, looking at it.
/// </summary>
public class PlayerFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0f, 3f, -6f);

    void Update()
    {
        if (target)
        {
            transform.position = target.position + target.rotation * offset;
            transform.LookAt(target.position);
        }
    }
}
