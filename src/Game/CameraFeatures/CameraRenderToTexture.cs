/*
 * Renders renderCamera into a small texture and assigns it as the main texture of targetMaterial.
 * After this object's camera renders, RenderImage builds a temporary RenderTexture and renders
 * into it. It copies the pixels into a new Texture2D, then detaches and destroys the
 * RenderTexture.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace Game.CameraFeatures
{
    public class CameraRenderToTexture : MonoBehaviour
    {
        public Camera renderCamera;

        public int renderWidth = 64;
        public int renderHeight = 64;

        public Material targetMaterial;

        private Texture2D _renderedTexture;

        [DllImport("opengl32", EntryPoint = "glReadPixels")]
        public static extern void glReadPixels(int x, int y, int width, int height, int format, int type, System.IntPtr buffer);

        void Start()
        {

        }


        IEnumerator IEUpdate()
        {
            while (true)
            {
                targetMaterial.mainTexture = RenderImage();

                yield return new WaitForEndOfFrame();
            }
        }

        void OnPostRender()
        {
            // Runs after this object's camera renders, replacing the material texture every frame;
            // the texture rendered the frame before is destroyed.
            Destroy(_renderedTexture);
            _renderedTexture = RenderImage();
            targetMaterial.mainTexture = _renderedTexture;
        }

        /// <summary>
        /// Each call allocates a new Texture2D that the caller must destroy; OnPostRender does so
        /// one frame later.
        /// </summary>
        public Texture2D RenderImage()
        {
            Texture2D result = null;

            // Third argument is a 32-bit depth buffer.
            RenderTexture rt = new RenderTexture(renderWidth, renderHeight, 32);
            renderCamera.targetTexture = rt;
            result = new Texture2D(renderWidth, renderHeight, TextureFormat.ARGB32, false);
            // ReadPixels reads from the active RenderTexture, so it is set before rendering and
            // cleared afterwards.
            RenderTexture.active = rt;
            renderCamera.Render();
            result.ReadPixels(new Rect(0, 0, renderWidth, renderHeight), 0, 0);
            // Uploads the copied pixels so materials sampling the texture see them.
            result.Apply();

            RenderTexture.active = null;
            renderCamera.targetTexture = null;
            Destroy(rt);

            return result;
        }
    }
}
