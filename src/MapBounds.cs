/*
 * Frames a 3D map on screen with four UI corner markers. A coroutine repeatedly projects the world
 * bounds of every renderer under mapRoot through the camera, then turns the combined viewport
 * rectangle into anchored UI coordinates. It pads them by margin, clamps them within the reference
 * size w by h, and eases the corners toward the result. Corners turn green while every renderer
 * centre is in front of the camera, and white otherwise or when there is no map. The two sight
 * images take the corner colour while the sight is inside the corners and turn red outside.
 * GetBounds, width and height read the current, still-easing corner positions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MapBounds : MonoBehaviour
{
    public GameObject mapRoot;
    public Camera cam;
    public float margin;
    public RectTransform LT;
    public RectTransform LB;
    public RectTransform RT;
    public RectTransform RB;
    public RectTransform sight;
    public RectTransform sight2;
    public float board = 50;
    public float w = 1080;
    public float h = 1920;
    Image[] cornerImages;
    Image sightSpr;
    Image sightSpr2;


    /// <summary>
    /// Scratch buffer for the eight projected box corners, reused for every renderer so no array is
    /// allocated per pass.
    /// </summary>
    private Vector3[] pts = new Vector3[8];

    IEnumerator Start()
    {
        bool arn = true;
        Vector3 LTpos = Vector3.zero;
        Vector3 LBpos = Vector3.zero;
        Vector3 RTpos = Vector3.zero;
        Vector3 RBpos = Vector3.zero;
        // Easing rate: each pass moves a corner speed × deltaTime of the way to its target, so 10
        // × 0.02 covers 20% of the remaining gap.
        float speed = 10f;
        cornerImages = new Image[] { LT.GetComponent<Image>(), LB.GetComponent<Image>(), RT.GetComponent<Image>(), RB.GetComponent<Image>() };
        sightSpr = sight.GetComponent<Image>();
        sightSpr2 = sight2.GetComponent<Image>();
        while (true)
        {
            if (mapRoot != null)
            {
                // Seeds for the running union that any real projected point replaces; if no
                // renderer is found, left clamps to +lim and right to −lim.
                Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Transform[] transforms = mapRoot.GetComponentsInChildren<Transform>();
                bool allInFront = true;
                foreach (Transform tr in transforms)
                {
                    if (tr.GetComponent<Renderer>() != null)
                    {
                        Bounds bd = tr.GetComponent<Renderer>().bounds;
                        // A renderer whose centre has negative depth is left out of the union and
                        // marks the pass as not all in front, so the corner targets from earlier
                        // passes are kept.
                        if (cam.WorldToScreenPoint(bd.center).z < 0)
                        {
                            allInFront = false;
                        }
                        else
                        {
                            // Projects all eight corners of the world-space box into viewport
                            // space (0..1 across the view) and keeps their per-axis min and max.
                            pts[0] = cam.WorldToViewportPoint(new Vector3(bd.center.x + bd.extents.x, bd.center.y + bd.extents.y, bd.center.z + bd.extents.z));
                            pts[1] = cam.WorldToViewportPoint(new Vector3(bd.center.x + bd.extents.x, bd.center.y + bd.extents.y, bd.center.z - bd.extents.z));
                            pts[2] = cam.WorldToViewportPoint(new Vector3(bd.center.x + bd.extents.x, bd.center.y - bd.extents.y, bd.center.z + bd.extents.z));
                            pts[3] = cam.WorldToViewportPoint(new Vector3(bd.center.x + bd.extents.x, bd.center.y - bd.extents.y, bd.center.z - bd.extents.z));
                            pts[4] = cam.WorldToViewportPoint(new Vector3(bd.center.x - bd.extents.x, bd.center.y + bd.extents.y, bd.center.z + bd.extents.z));
                            pts[5] = cam.WorldToViewportPoint(new Vector3(bd.center.x - bd.extents.x, bd.center.y + bd.extents.y, bd.center.z - bd.extents.z));
                            pts[6] = cam.WorldToViewportPoint(new Vector3(bd.center.x - bd.extents.x, bd.center.y - bd.extents.y, bd.center.z + bd.extents.z));
                            pts[7] = cam.WorldToViewportPoint(new Vector3(bd.center.x - bd.extents.x, bd.center.y - bd.extents.y, bd.center.z - bd.extents.z));
                            Vector3 min = pts[0];
                            Vector3 max = pts[0];
                            for (int i = 1; i < pts.Length; i++)
                            {
                                min = Vector3.Min(min, pts[i]);
                                max = Vector3.Max(max, pts[i]);
                            }
                            vMin = Vector3.Min(vMin, min);
                            vMax = Vector3.Max(vMax, max);
                            allInFront &= arn;
                        }
                    }
                }
                if (allInFront)
                {
                    // Viewport to anchored UI position, with centre 0.5 mapping to 0. With w =
                    // 1080, margin 20 and vMin.x = 0.2, the left edge is 1080 × (0.2 − 0.5) − 20 =
                    // −344. The limit w/2.1 ≈ 514.3 then applies, so vMin.x = −0.1 gives −668,
                    // clamped to −514.3.
                    float left = ClampBound((w) * (vMin.x - 0.5f) - margin, w / 2.1f);
                    float right = ClampBound((w) * (vMax.x - 0.5f) + margin, w / 2.1f);
                    float bottom = ClampBound((h) * (vMin.y - 0.5f) - margin, h / 2.1f);
                    float top = ClampBound((h) * (vMax.y - 0.5f) + margin, h / 2.1f);
                    LTpos = new Vector3(left, top, 0f);
                    LBpos = new Vector3(left, bottom, 0f);
                    RTpos = new Vector3(right, top, 0f);
                    RBpos = new Vector3(right, bottom, 0f);
                    SetColors(cornerImages, true);
                }
                else
                {
                    SetColors(cornerImages, false);
                }
            }
            else
            {
                // Without a map, the corners fall back to a square of half-size board around the
                // centre.
                LTpos = new Vector3(-board, board, 0f);
                LBpos = new Vector3(-board, -board, 0f);
                RTpos = new Vector3(board, board, 0f);
                RBpos = new Vector3(board, -board, 0f);
                SetColors(cornerImages, false);
            }
            // Targets live outside the loop body, so while the map is partly behind the camera the
            // corners keep easing toward the last full rectangle.
            LT.anchoredPosition = Vector3.Lerp(LT.anchoredPosition, LTpos, speed * Time.deltaTime);
            LB.anchoredPosition = Vector3.Lerp(LB.anchoredPosition, LBpos, speed * Time.deltaTime);
            RT.anchoredPosition = Vector3.Lerp(RT.anchoredPosition, RTpos, speed * Time.deltaTime);
            RB.anchoredPosition = Vector3.Lerp(RB.anchoredPosition, RBpos, speed * Time.deltaTime);
            // Resumes after each fixed update step, so there is one pass per physics step rather
            // than per rendered frame.
            yield return new WaitForFixedUpdate();
        }
    }

    float ClampBound(float value, float lim)
    {
        return Mathf.Clamp(value, -lim, lim);
    }

    private void SetColors(Image[] spr, bool selected)
    {
        Color col;
        // Tests the sight's anchored position against the corners' current drawn positions, not
        // their targets; LT gives the left and top edges, RB the right and bottom.
        bool sightCenterInBorder = (sight.anchoredPosition.x >= LT.anchoredPosition.x) & (sight.anchoredPosition.y <= LT.anchoredPosition.y) & (sight.anchoredPosition.x <= RB.anchoredPosition.x) & (sight.anchoredPosition.y >= RB.anchoredPosition.y);
        if (selected)
        {
            col = Color.green;
        }
        else
        {
            col = Color.white;
        }


        for (int i = 0; i < spr.Length; i++)
        {
            spr[i].color = col;
        }
        if(sightCenterInBorder)
        {
            sightSpr.color = col;
            sightSpr2.color = col;
        }
        else
        {
            sightSpr.color = Color.red;
            sightSpr2.color = Color.red;
        }
    }

    /// <summary>
    /// Packs the current edges as (left, right, top, bottom).
    /// </summary>
    public Vector4 GetBounds()
    {
        return new Vector4(LT.anchoredPosition.x, RB.anchoredPosition.x, LT.anchoredPosition.y, RB.anchoredPosition.y);
    }

    /// <summary>
    /// Computed as LT minus RB on each axis; for example, LT at (−300, 500) and RB at (300, −500)
    /// give width −600 and height 1000.
    /// </summary>
    public float width { get { return LT.anchoredPosition.x - RB.anchoredPosition.x; } }

    public float height { get { return LT.anchoredPosition.y - RB.anchoredPosition.y; } }
}
