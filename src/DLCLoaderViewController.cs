/*
 * Runs one panel that downloads a single loader's pack on a button press and shows the loader's
 * start, progress, save and failure events in its title, info text and progress fill.
 * SetCurrentLoader must run before the button is pressed. StartLoad subscribes to the loader and
 * starts the download. Success and failure both end in Reset, which unsubscribes and frees the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DLCLoaderViewController : MonoBehaviour
{
    public Button loadButton;
    public Text info;
    public Text title;
    public Image progress;
    public event DLC.StringEvent loadComplete;
    private DLC.DLCLoader _currentLoader;
    public DLC.DLCLoader currentLoader
    {
        get
        {
            return _currentLoader;
        }
    }

    private bool _inProgress;
    private bool _isFree = true;

    private void Start()
    {
        loadButton.onClick.AddListener(() =>
        {
            StartLoad();
        });
    }

    public void SetCurrentLoader(DLC.DLCLoader loader)
    {
        // Only a free panel accepts a loader, so later calls are ignored until Reset marks the
        // panel free again.
        if (_isFree)
        {
            _currentLoader = loader;
            _isFree = false;
        }
    }

    public void StartLoad()
    {
        if (_currentLoader != null)
        {
            if (!_inProgress)
            {
                // Handlers are attached before Download, so events raised at the start of the
                // download reach this panel.
                Subscribe(_currentLoader);
                _currentLoader.Download();
                _inProgress = true;
            }
        }
    }

    private void OnStartLoading(string fileName)
    {
        SetTitle(fileName);
        SetInfo("Loading...");
    }

    private void OnLoadProgress(float value)
    {
        progress.fillAmount = value;
    }

    private void OnLoadFailed(string errorMessage)
    {
        SetInfo("Load failed");
        // Resetting on failure clears _inProgress, so the button can start the download again.
        Reset();
    }

    private void OnStartSaving(string fileName)
    {
        SetInfo("Saving...");
    }

    private void OnSaveFailed()
    {
        SetInfo("Save failed");
        Reset();
    }

    private void OnComplete(string fileName)
    {
        SetInfo("Load complete");
        // Reset unsubscribes before loadComplete is sent, so listeners already see the panel
        // detached from its loader; the panel is then hidden.
        Reset();
        DLC.DLCEvents.Send(loadComplete, fileName);
        this.gameObject.SetActive(false);
    }

    private void Reset()
    {
        Unsubscribe(_currentLoader);
        _inProgress = false;
        _isFree = true;
        Debug.Log("Reset");
    }

    private void SetTitle(string text)
    {
        title.text = text;
    }

    private void SetInfo(string text)
    {
        info.text = text;
    }

    private void Subscribe(DLC.DLCLoader loader)
    {
        loader.startLoading += OnStartLoading;
        loader.loadProgress += OnLoadProgress;
        loader.loadFailed += OnLoadFailed;
        loader.startSaving += OnStartSaving;
        loader.saveFailed += OnSaveFailed;
        loader.complete += OnComplete;
    }

    private void Unsubscribe(DLC.DLCLoader loader)
    {
        loader.startLoading -= OnStartLoading;
        loader.loadProgress -= OnLoadProgress;
        loader.loadFailed -= OnLoadFailed;
        loader.startSaving -= OnStartSaving;
        loader.saveFailed -= OnSaveFailed;
        loader.complete -= OnComplete;
    }
}
