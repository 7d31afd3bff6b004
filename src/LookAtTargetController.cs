using UnityEngine;

/// <summary>
/// Turns the checkpoint arrow towards Target every frame; TheGameManager sets Target to the next
/// checkpoint.
/// </summary>
public class LookAtTargetController : MonoBehaviour
{
    public Transform Target;

    void Update()
    {
        if (Target)
        {
            transform.LookAt(Target.position);
        }
    }
}
