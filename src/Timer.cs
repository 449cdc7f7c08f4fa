/*
 * Runs a count-up or count-down timer as a coroutine on a MonoBehaviour the caller supplies,
 * counting in ticks of a tenth of a second. Init sets the type and limits, Start launches the tick
 * loop, and Reset stops it and rewinds to the start value. Each tick raises currentTimeEvent with
 * the tick count and the frequency, and timerEnd fires once the loop ends.
 */
using System.Collections;
using UnityEngine;

public class Timer
{
    private int _currentTime = 0;
    private int _startTime = 0;
    private int _endTime = 0;
    private TimerType _type;
    private bool _started;
    private bool _ended;
    private bool _ignoreTimeScale;
    /// <summary>
    /// Ticks per second, shared by all timers. Times given to Init are multiplied by it, so 5
    /// seconds becomes 50 ticks.
    /// </summary>
    private static int _timerFrequency = 10;
    private Coroutine _cor;

    public TimerType type
    {
        get { return _type; }
    }

    public static int frequency
    {
        get { return _timerFrequency; }
    }

    public delegate void Alert();

    public event Alert timerEnd;

    public delegate void IntIntEvent( int time, int frequency );

    public event IntIntEvent currentTimeEvent;

    public void Init( TimerType type, int startTime, int endTime = int.MaxValue, bool ignoreTimeScale = false )
    {
        _type = type;
        _startTime = startTime * _timerFrequency;
        // Without an end time a count-down ends at zero and a count-up has no end; the default
        // is not multiplied, which would overflow.
        _endTime = endTime == int.MaxValue ? (type == TimerType.CountDown ? 0 : int.MaxValue) : endTime * _timerFrequency;
        _currentTime = _startTime;
        _ignoreTimeScale = ignoreTimeScale;
    }

    public void Reset( MonoBehaviour mb )
    {
        if ( _cor != null )
        {
            mb.StopCoroutine( _cor );
        }

        _currentTime = _startTime;
        _started = false;
        _ended = false;
    }

    public void Start( MonoBehaviour mb )
    {
        // The flag keeps repeated calls from starting a second coroutine; Reset clears it so the
        // timer can start again.
        if ( !_started )
        {
            _cor = mb.StartCoroutine( Tick() );
            _started = true;
        }
    }

    private IEnumerator Tick()
    {
        while ( !_ended )
        {
            var delta = 0;
            switch ( _type )
            {
                case TimerType.CountUp:
                    delta = 1;
                    break;
                case TimerType.CountDown:
                    delta = -1;
                    break;
            }

            // The first step happens before the first wait, so listeners receive the start value
            // plus or minus one right after Start.
            _currentTime += delta;
            // Reaching zero ends any timer type and clamps the count there. For example, a
            // CountDown from 5 seconds goes 50, 49 and so on down to 0 over five seconds, then
            // ends.
            if ( _currentTime <= 0 )
            {
                _currentTime = 0;
                _ended = true;
            }
            _ended |= _currentTime == _endTime;

            SendCurrentTimeEvent( _currentTime );

            // Realtime waits keep ticking while Time.timeScale is 0.
            if ( _ignoreTimeScale )
            {
                yield return new WaitForSecondsRealtime( 1f / _timerFrequency );
            }
            else
            {
                yield return new WaitForSeconds( 1f / _timerFrequency );
            }
        }

        SendEndEvent();
    }

    private void SendEndEvent()
    {
        if ( timerEnd != null )
        {
            timerEnd();
        }
    }

    private void SendCurrentTimeEvent( int time )
    {
        if ( currentTimeEvent == null )
        {
            return;
        }

        currentTimeEvent( time, _timerFrequency );
    }

    /// <summary>
    /// Divides the current count by the span. A CountDown with start 50, end 0 and current 25 gives
    /// 0.5; a CountUp with start 0, end 100 and current 30 gives 0.3.
    /// </summary>
    public float GetProgress01()
    {
        var progress = 0f;
        switch ( _type )
        {
            case TimerType.CountUp:
                progress = (float) _currentTime / ( _endTime - _startTime );
                break;
            case TimerType.CountDown:
                progress = (float) _currentTime / ( _startTime - _endTime );
                break;
        }

        return progress;
    }
}
