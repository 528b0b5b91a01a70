/// <summary>
/// Calls ProcessInOutside from Update when the main camera has not rendered the object since the
/// previous Update. OnWillRenderObject sets the rendered flag and Update clears it.
/// </summary>
public class OutsideProcess : UnityEngine.MonoBehaviour
{
    protected bool _isRendered = true;


    protected virtual void ProcessInOutside()
    {
    }


    protected virtual void Update()
    {
        if (!_isRendered)
        {
            ProcessInOutside();
        }

        _isRendered = false;
    }

    protected virtual void OnWillRenderObject()
    {
        if (UnityEngine.Camera.current.tag == "MainCamera")
        {
            _isRendered = true;
        }
    }
}
