using UnityEngine;

/// <summary>
/// Base of the effect components: Update2 runs every frame, and GetDeltaTime is the frame's time.
/// </summary>
public class UpdateInEditor : MonoBehaviour
{
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Update2()
    {
    }

    protected float GetDeltaTime()
    {
        return Time.deltaTime;
    }

    /// <summary>
    /// The game time in seconds, for effects whose frame follows the clock.
    /// </summary>
    protected float GetTime()
    {
        return Time.time;
    }

    private void Update()
    {
        Update2();
    }
}
