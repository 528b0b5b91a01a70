/*
 * Relays NGUI input that no other UI object takes to any listener in the game. Awake makes the
 * single surviving instance the UICamera fall-through object, after which the private On* methods
 * are called by name through Unity messaging rather than from code here. Each one only re-raises a
 * matching public event, and OnPress also splits the press into a start or end event.
 */
using UnityEngine;
using System;

/// <summary>
/// UIのイベントを吸い取るクラス
/// </summary>
public class FallThroughCatcher : SingletonMonoBehaviour<FallThroughCatcher>
{
    /// <summary>
    /// Every event starts with an empty handler, so raising it never meets a null delegate even
    /// when nothing has subscribed.
    /// </summary>
    public event Action<bool> onPress = (a) => { };
    public event Action<bool> onSelect = (a) => { };
    public event Action onPressStart = () => { };
    public event Action onPressEnd = () => { };
    public event Action onClick = () => { };
    public event Action onDoubleClick = () => { };
    public event Action onDragStart = () => { };
    public event Action onDragEnd = () => { };
    public event Action<Vector2> onDrag = (a) => { };
    public event Action<GameObject> onDragOver = (a) => { };
    public event Action<GameObject> onDragOut = (a) => { };
    public event Action<bool> onHover = (a) => { };
    public event Action<float> onScroll = (a) => { };
    public event Action<KeyCode> onKey = (a) => { };
    public event Action<GameObject> onDrop = (a) => { };
    public event Action<string> onInput = (a) => { };
    public event Action<bool> onTooltip = (a) => { };
    public event Action onSubmit = () => { };

    private void Awake()
    {
        // Any copy that is not the Instance destroys its whole GameObject and returns before
        // registering, so a second catcher never replaces the first as the fall-through.
        if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
        UICamera.fallThrough = gameObject;
    }

    private void OnPress(bool pressed)
    {
        // The general press event is raised first, then exactly one of start or end, depending on
        // the flag.
        onPress(pressed);

        if (pressed)
        {
            onPressStart();
        }
        else
        {
            onPressEnd();
        }
    }
    private void OnSelect(bool selected)
    {
        onSelect(selected);
    }
    private void OnClick()
    {
        onClick();
    }
    private void OnDoubleClick()
    {
        onDoubleClick();
    }
    private void OnDragStart()
    {
        onDragStart();
    }
    private void OnDragEnd()
    {
        onDragEnd();
    }
    private void OnDragOver(GameObject draggedObject)
    {
        onDragOver(draggedObject);
    }
    private void OnDragOut(GameObject draggedObject)
    {
        onDragOut(draggedObject);
    }
    private void OnDrag(Vector2 delta)
    {
        onDrag(delta);
    }
    private void OnHover(bool isOver)
    {
        onHover(isOver);
    }
    private void OnScroll(float delta)
    {
        onScroll(delta);
    }
    private void OnKey(KeyCode key)
    {
        onKey(key);
    }
    private void OnDrop(GameObject go)
    {
        onDrop(go);
    }
    private void OnInput(string text)
    {
        onInput(text);
    }
    private void OnSubmit()
    {
        onSubmit();
    }
    private void OnTooltip(bool show)
    {
        onTooltip(show);
    }
}
