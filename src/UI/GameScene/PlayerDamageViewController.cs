/*
 * Draws hit feedback. A damage panel and a claw mark jump to full alpha and fade back every frame.
 * After Kill the panel stops fading and stays on, while the claws keep fading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace UI.GameScene
{
    public class PlayerDamageViewController: MonoBehaviour
    {
        public Camera mainCamera;
        public CanvasGroup damagePanel;
        public CanvasGroup claws;

        private bool killed;

        void Start()
        {
            damagePanel.alpha = 0;
            claws.alpha = 0;
        }

        public void SetClaws(GameObject attacker)
        {
            float xMax = 600;
            float yMax = 400;

            // Takes the viewport point 1.5 units above the attacker and maps the 0 to 1 range onto
            // a 1920×1080 space centred on 0. For example, viewport (0.9, 0.5) gives x 768, which
            // is then clamped to 600.
            Vector3 point = mainCamera.WorldToViewportPoint(attacker.transform.position+Vector3.up*1.5f);
            point = new Vector3((point.x - 0.5f) * 1920, (point.y - 0.5f) * 1080, 0);
            Vector3 pos = new Vector3(Mathf.Clamp(point.x, -xMax, xMax), Mathf.Clamp(point.y, -yMax, yMax), 0);
            claws.transform.localPosition = pos;
            // A random tilt of up to 60 degrees and a scale between 1 and 2 vary each mark.
            claws.transform.localRotation = Quaternion.Euler(0,0, Random.Range(-60f,60f));

            claws.transform.localScale = Vector3.one * Random.Range(1f, 2f);
        }

        public void ShowDamage()
        {
            damagePanel.alpha = 1;
            claws.alpha = 1;
        }

        public void Kill()
        {        
            killed = true;
            
        }
        void Update()
        {
            if(!killed)
                damagePanel.alpha = Mathf.Lerp(damagePanel.alpha, 0, Time.deltaTime);
            claws.alpha = Mathf.Lerp(claws.alpha, 0, Time.deltaTime);
        }
    }

}
