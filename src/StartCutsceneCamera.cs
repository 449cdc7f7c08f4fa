/*
 * Plays the mission intro outside the tutorial by hiding the logo and turning off its own camera
 * and audio listener. After one second it shows and reloads the gun, and two seconds later it
 * starts the mission and zombie spawning. In a tutorial scene it deactivates itself instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UI;
using Game;

public class StartCutsceneCamera : MonoBehaviour
{
    Transform _target;
    Camera _cam;

    public string targetTag = "Zombie";

    public Camera playerMainCamera, playerGunCamera;
    public CanvasGroup canvasGroup, logoCG;

    public float forward, right, up;

    IEnumerator Start()
    {
        if (PlayerTutorialStartPoint.instance != null)
        {
            gameObject.SetActive(false);
            yield break;
        }

        logoCG.alpha = 0f;
        _cam = GetComponent<Camera>();
        _cam.enabled = false;
        _cam.GetComponent<AudioListener>().enabled = false;

        Debug.Log("end cutscene");

        yield return new WaitForSeconds(1f);
        Game.EventManager.SendShowGun();
        Game.EventManager.SendReloadGun();

        yield return new WaitForSeconds(2f);
        Game.EventManager.SendMissionStart();
        Game.EventManager.SendStartSpawnZombies();

        Debug.Log("start mission");
    }

    private void Update()
    {
        if (!_target)
        {
            var result = GameObject.FindGameObjectWithTag(targetTag);

            if (result)
                _target = result.transform;
        }
        else
        {

            // The offset uses the target's local axes; with Time.timeScale as the blend factor,
            // the camera snaps straight to the offset point at normal speed or faster and stays
            // put when time is paused.
            transform.position = Vector3.Lerp(transform.position, _target.position + (up * _target.up) + (right * _target.right) + (forward * _target.forward), Time.timeScale);

            transform.LookAt(_target.position + _target.up);
        }
    }
}
