/*
 * Keeps a separate physics ragdoll next to the skinned model and swaps it in when the unit is hit.
 * Init instantiates the prefab under the same parent, pairs each ragdoll rigidbody with the skin
 * bone of the same name, tints it and hides it. ActivateRagdoll copies the skin's pose onto the
 * ragdoll, shows it and pushes it; ResetRagdoll stops it, re-poses it, hides it and restores solid
 * colliders. ResetRagdoll and ActivateRagdoll expect Init to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RagdollController : MonoBehaviour
{
    #region Data
    public GameObject ragdollPrefab;

    private GameObject _ragdollObj;
    /// <summary>
    /// Maps each ragdoll bone to the skin bone whose pose it copies.
    /// </summary>
    private Dictionary<Transform,  Transform> _transformsDict = new Dictionary<Transform, Transform>();
    private List<Rigidbody> _rigidbodyList = new List<Rigidbody>();
    private List<Collider> _colliderList = new List<Collider>();
    #endregion

    #region API
    public void Init(Material targetSkinMaterial)
    {
        if (ragdollPrefab == null)
        {
            return;
        }
        _ragdollObj = Instantiate(ragdollPrefab, transform.position, transform.rotation, transform.parent);
        // Places the ragdoll at the parent's origin, replacing the world position given to
        // Instantiate.
        _ragdollObj.transform.localPosition = Vector3.zero;
        _ragdollObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        SetupRagdoll(targetSkinMaterial);
    }
    public void EnableColliders()
    {
        SetColliders(true);
    }

    public void DisableColliders()
    {
        SetColliders(false);
    }
    public void ActivateRagdoll(Vector3 force, Vector3 hitPos)
    {
        if (_ragdollObj == null)
        {
            return;
        }
        
        // Matches the ragdoll's size to the scale stored on this object's UnitSkin.
        _ragdollObj.transform.localScale = Vector3.one * GetComponent<UnitSkin>().scale;
        ResetRagdollBones();
        // A zero hit position selects the melee push; any other value is treated as a shot landing
        // there.
        if (hitPos == Vector3.zero)
        {
            MeleeRagdoll(force);
        }
        else
        {
            ShootRagdoll(force, hitPos);
        }
    }
    
    public void ResetRagdoll()
    {
        foreach (Rigidbody rb in _rigidbodyList)
        {
            rb.velocity = Vector3.zero;
            rb.angularVelocity =  Vector3.zero;
        }
        ResetRagdollBones();
        _ragdollObj.SetActive(false);
        EnableColliders();
    }
    #endregion
    
    #region Private_Methods
    private void ResetRagdollBones()
    {
        foreach (KeyValuePair<Transform,  Transform> iter in _transformsDict)
        {
            iter.Key.position = iter.Value.position;
            iter.Key.rotation = iter.Value.rotation;
        }
    }
    private void SetupRagdoll(Material targetSkinMaterial)
    {
        Transform ragdollParent = transform.parent;
        // Without a parent this returns early: the rigidbody, collider and bone lists stay empty,
        // and the ragdoll is left active.
        if (ragdollParent == null)
        {
            return;
        }
        Transform[] skinBones = GetComponentsInChildren<Transform>();
        _rigidbodyList = new List<Rigidbody>(_ragdollObj.GetComponentsInChildren<Rigidbody>());
        _colliderList = new List<Collider>(_ragdollObj.GetComponentsInChildren<Collider>());

        foreach (Rigidbody rb in _rigidbodyList)
        {
            // Pairs bones by name and takes the first match; a rigidbody without a same-named skin
            // bone is not re-posed by ResetRagdollBones.
            Transform skinBone = skinBones.FirstOrDefault(x => x.name == rb.name);
            if (skinBone != null)
            {
                _transformsDict.Add(rb.transform,  skinBone);
            }
        }

        if (targetSkinMaterial != null)
        {
            Renderer[] targetRenderers = _ragdollObj.GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in targetRenderers)
            {
                renderer.material = targetSkinMaterial;
            }
        }
        _ragdollObj.SetActive(false);
    }

    private void MeleeRagdoll(Vector3 force)
    {
        _ragdollObj.SetActive(true);
        for (int i = 0; i < _rigidbodyList.Count; i++)
        {
            // Melee pushes every body with a tenth of the force at its centre of mass.
            _rigidbodyList[i].AddForce(force / 10);
        }
    }
    
    private void ShootRagdoll(Vector3 force, Vector3 hitPos)
    {
        SortRigidbodyList(hitPos);
        _ragdollObj.SetActive(true);
        // The integer Range excludes its maximum, so this is 1 or 2.
        int forceCount = UnityEngine.Random.Range(1, 3);
        List<int> hitnumbers = new List<int>();
        for (int i = 0; i < forceCount; i++)
        {
            hitnumbers.Add(i);
        }

        // After sorting, indices 0..forceCount-1 are the bodies nearest the hit. With forceCount
        // 2, the two closest bodies get force/10 applied at hitPos, and the rest only get the
        // angular drag.
        for (int i = 0; i < _rigidbodyList.Count; i++)
        {
            Rigidbody rb = _rigidbodyList[i];
            
            rb.angularDrag = 3;
            if (hitnumbers.Contains(i) && hitPos != Vector3.zero)
            {
                rb.AddForceAtPosition(force / 10, hitPos);
            }
        }
    }

    /// <summary>
    /// Bubble sort of the rigidbodies by ascending distance to the hit point; it runs in O(n²) on
    /// every shot.
    /// </summary>
    private void SortRigidbodyList(Vector3 hitPos)
    {
        for (int i = 0; i < _rigidbodyList.Count; i++)
        {
            for (int j = 0; j < _rigidbodyList.Count - 1; j++)
            {
                float dist1 = Vector3.Distance(_rigidbodyList[j].transform.position, hitPos);
                float dist2 = Vector3.Distance(_rigidbodyList[j + 1].transform.position, hitPos);
                if (dist1 > dist2)
                {
                    Rigidbody temp = _rigidbodyList[j];
                    _rigidbodyList[j] = _rigidbodyList[j + 1];
                    _rigidbodyList[j + 1] = temp;
                }
            }
        }
    }

    private void SetColliders(bool enable)
    {
        foreach (Collider col in _colliderList)
        {
            // Disabling turns colliders into triggers, so they still report overlaps but no longer
            // block or collide.
            col.isTrigger = !enable;
        }
    }
    #endregion
}
