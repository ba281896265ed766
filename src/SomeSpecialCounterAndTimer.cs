/*
 * A counter raised by IncrementMe and a timer advanced by Update are both stepped by the caller.
 * Each runs its action once its value reaches the target and, if built with resetOnComplete,
 * starts again from zero. Without a reset, the value stays at or above the target, so the action
 * runs again on every later call.
 */
using UnityEngine;



public class SomeSpecialCounter
{
    private System.Action _OnComplete;

    private int _Target;

    private int _Value;

    private bool _ShouldReset;

    public SomeSpecialCounter(int target, System.Action OnComplete, bool resetOnComplete = false)
    {
        _Target = target;
        _OnComplete = OnComplete;

        _ShouldReset = resetOnComplete;
    }

    // update it from gamemaster
    public void IncrementMe(int amount = 1)
    {
        // A reset throws away the overshoot: with target 3, value 2 and amount 2, the action runs
        // once and the value becomes 0, not 1.
        _Value += amount;

        if (_Value >= _Target)
        {
            // A null action is allowed, and the counting and reset still happen.
            if (_OnComplete != null)
            {
                _OnComplete();
            }

            if (_ShouldReset)
            {
                _Value = 0;
            }
        }
    }

    public void ManualReset()
    {
        _Value = 0;
    }

    public int GetTarget()
    {
        return _Target;
    }

    public int GetValue()
    {
        return _Value;
    }
  
}

public class SomeSpecialTimer
{
    private System.Action _OnComplete;

    private float _Target;

    private float _CurrentTime;

    private bool _ShouldReset;

    public SomeSpecialTimer(float target, System.Action OnComplete, bool resetOnComplete = false)
    {
        _CurrentTime = 0.0f;
        _Target = target;
        _OnComplete = OnComplete;

        _ShouldReset = resetOnComplete;
    }

    // update it from gamemaster
    public void Update(float dt)
    {
        // A reset sets the time to 0 and drops the excess, so repeated periods run longer by up to
        // one dt.
        _CurrentTime += dt;

        if (_CurrentTime >= _Target)
        {
            if (_OnComplete != null)
            {
                _OnComplete();
            }

            if (_ShouldReset)
            {
                _CurrentTime = 0.0f;
            }
        }
    }

    public void ManualReset()
    {
        _CurrentTime = 0.0f;
    }

    /// <summary>
    /// The current time stays as it is, so a target below it makes the next Update fire.
    /// </summary>
    public void SetTarget(float newTarget)
    {
        _Target = newTarget;
    }

    public float GetTarget()
    {
        return _Target;
    }

    public float GetCurrentTime()
    {
        return _CurrentTime;
    }
}
