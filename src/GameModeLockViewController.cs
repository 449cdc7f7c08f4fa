/*
 * Every second of unscaled time, starting on the first frame, makes the lock overlay opaque while
 * the game mode is locked and transparent once it is unlocked.
 */
using UnityEngine;

public class GameModeLockViewController : MonoBehaviour
{
    public GameModeType gameModeType;
    public CanvasGroup lockRoot;

    private float _time = 0.0f;
    private float _maxTime = 1f;

    private void Update()
    {
        _time -= Time.unscaledDeltaTime;
        if (_time < 0.0f)
        {
            _time = _maxTime;
            lockRoot.alpha = AppData.IsGameModeUnlocked(gameModeType) ? 0f : 1f;
        }
    }
}
