using System;
using UnityEngine;

/// <summary>
/// Countdown in scaled time that reports each whole second to Gameplay.OnTimeTick and calls
/// Gameplay.TimeExpired once at zero.
/// </summary>
public class TimeController : MonoBehaviour
{
    public enum TimerOptionsEnum
    {
        Decrement
    }

    private Gameplay _gameplay;
    private TimerOptionsEnum _option;
    private float _timeLeft;
    private int _lastTick;
    private bool _running;

    /// <summary>
    /// Starts (or restarts) the countdown and reports the starting whole seconds at once.
    /// </summary>
    public void StartTimer(float time, TimerOptionsEnum option)
    {
        _gameplay = FindObjectOfType<Gameplay>();
        _option = option;
        _timeLeft = time;
        _running = true;
        _lastTick = (int)Math.Ceiling(time);
        Tick(_lastTick);
    }

    void Update()
    {
        if (!_running)
            return;

        _timeLeft -= Time.deltaTime;

        if (_timeLeft <= 0f)
        {
            _running = false;
            Tick(0);
            if (_gameplay != null)
            {
                _gameplay.TimeExpired();
            }
            return;
        }

        int whole = (int)Math.Ceiling(_timeLeft);
        if (whole != _lastTick)
        {
            _lastTick = whole;
            Tick(whole);
        }
    }

    private void Tick(float seconds)
    {
        if (_gameplay != null)
        {
            _gameplay.OnTimeTick(seconds);
        }
    }
}
