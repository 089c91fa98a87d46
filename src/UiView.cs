/*
 * Base class for windows shown through ViewDelegate. Callers store arguments with SetArgs, and
 * Unity's Start calls the overridable Init once, where subclasses can read Args. PlayAnimation
 * forwards a state name to the serialized Animator.
 */
using UnityEngine;

/// <summary>
/// Base class of ui
/// </summary>
public abstract class UiView : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;

    public object[] Args { get; private set; }

    private void Start()
    {
        Init();
    }

    protected virtual void Init()
    {
    }

    public void SetArgs(params object[] args)
    {
        Args = args;
    }

    protected void PlayAnimation(string stateName)
    {
        _animator.Play(stateName);
    }
}
