using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the level behaviours: the level's picture falls apart, then OnEnd is raised.
/// </summary>
public abstract class LevelFinish : MonoBehaviour, IFinish
{
    public event EventHandler OnEnd;

    [SerializeField]
    private Slice slice;

    [SerializeField]
    private Vector2 xForceRange;

    [SerializeField]
    private Vector2 yForceRange;

    [SerializeField]
    private float endDelay;     //Seconds between the fall and OnEnd

    public void Execute()
    {
        slice.WakeUP(xForceRange, yForceRange, true);
        StartCoroutine(End());
    }

    public void RemoveEvents()
    {
        OnEnd = null;
    }

    private IEnumerator End()
    {
        yield return new WaitForSeconds(endDelay);

        if (OnEnd != null)
        {
            OnEnd(this, EventArgs.Empty);
        }
    }
}
