/*
 * Shows downloadable asset packs as cloned view panels. When a panel finishes downloading its
 * pack, the pack is loaded from disc into the cache and every GameObject in it is spawned. Start
 * requests the list, OnListLoad builds the panels, OnLoadComplete starts the cache load and
 * OnLoadToCache instantiates the results. Start must set _dlcSystem before any of these handlers
 * run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DLCControllerExample : DLC.DLCController
{
    public DLCLoaderViewController donor;
    public Transform spawnRoot;
    protected DLC.DLCSystem _dlcSystem;
    protected List<DLCLoaderViewController> _dlcViewControllersList;

    protected virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        _dlcSystem = GetDLC(DLC.DLCType.ASSETS);
        _dlcSystem.assetBundlesListLoadComplete += OnListLoad;
        _dlcSystem.LoadAssetBundlesList();
    }

    protected virtual void OnListLoad()
    {
        // Unsubscribing first makes this a one-shot handler, so a later list load does not build
        // the panels again.
        _dlcSystem.assetBundlesListLoadComplete -= OnListLoad;
        // One handler for every pack's cache-complete event, whichever bundle raises it.
        _dlcSystem.assetBundleLoadToCacheComplete += OnLoadToCache;
        var loaders = _dlcSystem.GetLoaders();
        _dlcViewControllersList = new List<DLCLoaderViewController>();
        for (int i = 0; i < loaders.Count; i++)
        {
            var stepX = 310;
            var posY = 800;
            // Panels are spaced along x at odd multiples of stepX: i = 0 gives 310, i = 1 gives
            // 930 and i = 2 gives 1550, all at y 800.
            var newObj = Instantiate(donor.gameObject, new Vector3((2 * i + 1) * stepX, posY, 0),
                    Quaternion.Euler(new Vector3(0, 0, 0)), spawnRoot);
            DLCLoaderViewController viewController = newObj.GetComponent<DLCLoaderViewController>();
            viewController.SetCurrentLoader(loaders[i]);
            viewController.loadComplete += OnLoadComplete;
            _dlcViewControllersList.Add(viewController);
        }
        // Clones copy the donor's active state when they are created, so hiding the template only
        // after the loop leaves the clones shown.
        donor.gameObject.SetActive(false);
    }

    protected virtual void OnLoadComplete(string bundleName)
    {
        for (int i = 0; i < _dlcViewControllersList.Count; i++)
        {
            // Each panel whose loader file name matches is detached and starts its own cache load,
            // so duplicate names start more than one load.
            if (_dlcViewControllersList[i].currentLoader.fileName == bundleName)
            {        
                _dlcViewControllersList[i].loadComplete -= OnLoadComplete;
                _dlcSystem.LoadAssetBundleToCacheFromDiscAsync(bundleName);
            }
        }
    }

    protected virtual void OnLoadToCache(string bundleName)
    {
        List<GameObject> result = new List<GameObject>();
        var wpns = GetDLC(DLC.DLCType.ASSETS).LoadAllAssetsFromCache<GameObject>(bundleName);
        Debug.Log("in \"" + bundleName + "\" wpns cnt " + wpns.Length);
        foreach(var wpn in wpns)
        {
            result.Add(wpn.gameObject);
        }
        foreach (var box in result)
        {
            // Each copy is placed at a random x between -0.3 and 0.3, with y and z at zero.
            var pos = Vector3.right * UnityEngine.Random.Range(-0.3f, 0.3f);
            Instantiate(box, pos, Quaternion.Euler(new Vector3(0, 0, 0)));
        }
    }
}
