/*
 * Turns touches on this object's GUITexture into named messages sent with SendMessage to another
 * script, and shows a highlight texture while a finger holds the button. OnGUI runs TouchControl
 * on every GUI event. TouchControl claims the first finger whose touch begins over the texture and
 * follows it by fingerId. It then sends the down, continue, up-inside or up-outside message
 * according to the touch phase and whether the finger still hits. Reset frees the finger and
 * restores the normal texture, and isResetPreviously stops it from repeating until touches come
 * back. Start must run first, because it caches the GUITexture.
 */
using System;
using UnityEngine;
[Serializable]
public enum OutputForceType { Linear, Cubic, Exponential }
[Serializable]
public class ControllerGUIButton : MonoBehaviour
{
    public MonoBehaviour scriptControllerGUI;
    /// <summary>
    /// Names of methods on scriptControllerGUI; a null or empty name means that message is not
    /// sent.
    /// </summary>
    public string functionTouchDown;
    public string functionTouchedDownAndContinue;
    public string functionTouchUpInside;
    public string functionTouchUpOutside;
    /// <summary>
    /// Taken from the GUITexture in Start; Reset puts it back only when it is not null.
    /// </summary>
    Texture imageNormal;
    public Texture imageOver;
    public bool isOverImage;
    /// <summary>
    /// fingerId of the touch that owns the button, or -1 when no finger owns it; a touch can claim
    /// the button only if it begins over the texture while this is -1.
    /// </summary>
    int lastFingerId;
    GUITexture guiTextureCurrent;
    Touch touch;
    Vector2 touchPositionFinger;
    bool isHitOnGui;
    bool hasTouchOnGui;
    bool isResetPreviously;
    public ControllerGUIButton()
    {
        lastFingerId = -1;
        isResetPreviously = true;
    }
    /// <summary>
    /// Needs a GUITexture on the same GameObject, since its texture is read straight away.
    /// </summary>
    public virtual void Start() { guiTextureCurrent = (GUITexture)GetComponent(typeof(GUITexture)); imageNormal = guiTextureCurrent.texture; }
    public virtual void OnGUI() { TouchControl(); }
    public virtual void Reset()
    {
        lastFingerId = -1;
        if ((imageNormal != null))
        {
            guiTextureCurrent.texture = imageNormal;
            isOverImage = false;
        }
    }
    public virtual void TouchControl()
    {
        int touchCount = Input.touchCount;
        if ((touchCount > 0))
        {
            isResetPreviously = false;
            // Set to true only when a touch in this pass belongs to the button; the check after
            // the loop depends on it.
            hasTouchOnGui = false;
            for (int i = 0; i < touchCount; i++)
            {
                touch = Input.GetTouch(i);
                touchPositionFinger = touch.position;
                isHitOnGui = guiTextureCurrent.HitTest(touchPositionFinger);
                if ((isHitOnGui && touch.phase == TouchPhase.Began && lastFingerId == -1))
                {
                    lastFingerId = touch.fingerId;
                    hasTouchOnGui = true;
                    if (!String.IsNullOrEmpty(functionTouchDown))
                        scriptControllerGUI.SendMessage(functionTouchDown);
                    if ((imageOver != null))
                    {
                        guiTextureCurrent.texture = imageOver;
                        isOverImage = true;
                    }
                }
                else
                {
                    // While the owning finger stays down over the texture, the continue message is
                    // sent on each call; OnGUI can run more than once per frame, so this can
                    // happen several times a frame.
                    if (isHitOnGui)
                        if ((touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary))
                            if ((lastFingerId == touch.fingerId))
                            {
                                hasTouchOnGui = true;
                                if (!String.IsNullOrEmpty(functionTouchedDownAndContinue))
                                    scriptControllerGUI.SendMessage(functionTouchedDownAndContinue);
                                continue;
                            }
                    // If the owning finger slides off while still down, it counts as released
                    // outside. Sliding back over the texture does not reclaim the button; only a
                    // new touch that begins there can.
                    if (!isHitOnGui)
                        if ((touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary))
                            if ((lastFingerId == touch.fingerId))
                            {
                                Reset();
                                isResetPreviously = true;
                                if (!String.IsNullOrEmpty(functionTouchUpOutside))
                                    scriptControllerGUI.SendMessage(functionTouchUpOutside);
                                continue;
                            }
                    if (isHitOnGui)
                        if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
                            if ((lastFingerId == touch.fingerId))
                            {
                                Reset();
                                isResetPreviously = true;
                                if (!String.IsNullOrEmpty(functionTouchUpInside))
                                    scriptControllerGUI.SendMessage(functionTouchUpInside);
                                continue;
                            }
                    if (!isHitOnGui)
                        if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
                            if ((lastFingerId == touch.fingerId))
                            {
                                Reset();
                                isResetPreviously = true;
                                if (!String.IsNullOrEmpty(functionTouchUpOutside))
                                    scriptControllerGUI.SendMessage(functionTouchUpOutside);
                            }
                }
            }
            // If no touch in this pass belongs to the button, it is released so that a stale
            // fingerId cannot block new presses.
            if (!hasTouchOnGui && !isResetPreviously)
            {
                Reset();
                isResetPreviously = true;
            }
        }
        else if (!isResetPreviously)
        {
            Reset();
            isResetPreviously = true;
        }
    }
    public virtual void Main() {}
}
