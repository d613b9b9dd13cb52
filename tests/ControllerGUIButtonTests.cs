/*
 * Checks ControllerGUIButton through a Receiver that records each message name it receives. The
 * constructor builds a fresh button, GUITexture and receiver, with a 100 by 50 hit rectangle at
 * the origin, and empties the static touches. Each test calls Start, then runs frames through
 * Frame. The tests pin down that a finger claims the button only by beginning on it while it is
 * free, and that the over image shows while it is held. They also cover release inside, release
 * outside and a lost finger.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Input is static, so every test stays in this one class, which xunit runs one test at a time.
public class ControllerGUIButtonTests
{
    /// <summary>
    /// These methods are private, and SendMessage still finds them because it also searches
    /// non-public methods.
    /// </summary>
    public class Receiver : MonoBehaviour
    {
        public List<string> messages = new List<string>();
        void Down() { messages.Add("Down"); }
        void Held() { messages.Add("Held"); }
        void UpInside() { messages.Add("UpInside"); }
        void UpOutside() { messages.Add("UpOutside"); }
    }

    readonly Texture normal = new Texture { name = "normal" };
    readonly Texture over = new Texture { name = "over" };
    readonly GUITexture guiTexture;
    readonly ControllerGUIButton button;
    readonly Receiver receiver;

    public ControllerGUIButtonTests()
    {
        GameObject buttonObject = new GameObject();
        guiTexture = buttonObject.AddComponent<GUITexture>();
        guiTexture.texture = normal;
        guiTexture.pixelInset = new Rect(0, 0, 100, 50);
        button = buttonObject.AddComponent<ControllerGUIButton>();
        button.imageOver = over;
        // The receiver sits on its own GameObject and is reached only through scriptControllerGUI.
        receiver = new GameObject().AddComponent<Receiver>();
        button.scriptControllerGUI = receiver;
        button.functionTouchDown = "Down";
        button.functionTouchedDownAndContinue = "Held";
        button.functionTouchUpInside = "UpInside";
        button.functionTouchUpOutside = "UpOutside";
        // Input.touches is static and would otherwise keep the previous test's last frame.
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// y is fixed at 10, inside the 0 to 50 height, so x alone decides a hit: 10 is inside and 200
    /// is past the width of 100.
    /// </summary>
    static Touch At(int fingerId, TouchPhase phase, float x)
    {
        return new Touch { fingerId = fingerId, phase = phase, position = new Vector2(x, 10) };
    }

    // Runs one frame on these touches and returns the messages it sent.
    string Frame(params Touch[] touches)
    {
        Input.touches = touches;
        receiver.messages.Clear();
        button.OnGUI();
        return string.Join(",", receiver.messages);
    }

    [Fact]
    public void PressClaimsTheButtonAndShowsTheOverImage()
    {
        button.Start();
        Assert.Equal("Down", Frame(At(0, TouchPhase.Began, 10)));
        Assert.Same(over, guiTexture.texture);
        Assert.True(button.isOverImage);
    }

    [Fact]
    public void HoldSendsTheHeldMessageEachFrame()
    {
        button.Start();
        Frame(At(0, TouchPhase.Began, 10));
        Assert.Equal("Held", Frame(At(0, TouchPhase.Stationary, 10)));
        Assert.Same(over, guiTexture.texture);
    }

    [Fact]
    public void ReleaseInsideRestoresTheNormalImage()
    {
        button.Start();
        Frame(At(0, TouchPhase.Began, 10));
        Assert.Equal("UpInside", Frame(At(0, TouchPhase.Ended, 10)));
        Assert.Same(normal, guiTexture.texture);
        Assert.False(button.isOverImage);
    }

    [Theory]
    [InlineData(TouchPhase.Moved)]
    [InlineData(TouchPhase.Ended)]
    public void ReleaseOutsideRestoresTheNormalImageAndIgnoresThatFingerAfter(TouchPhase phase)
    {
        button.Start();
        Frame(At(0, TouchPhase.Began, 10));
        // x = 200 is outside, so both moving and ending there count as a release outside. The next
        // two frames show that finger no longer drives the button, even back at x = 10.
        Assert.Equal("UpOutside", Frame(At(0, phase, 200)));
        Assert.Same(normal, guiTexture.texture);
        Assert.Equal("", Frame(At(0, TouchPhase.Moved, 10)));
        Assert.Equal("", Frame(At(0, TouchPhase.Ended, 10)));
    }

    [Fact]
    public void TouchesThatDoNotBeginOnAFreeButtonClaimNothing()
    {
        button.Start();
        Assert.Equal("", Frame(At(0, TouchPhase.Began, 200)));
        // Finger 0 began outside, so moving onto the button later claims nothing.
        Assert.Equal("", Frame(At(0, TouchPhase.Moved, 10)));
        Assert.Same(normal, guiTexture.texture);
        Frame(At(1, TouchPhase.Began, 10));
        // Finger 1 holds the button, so finger 2 beginning and ending inside it sends nothing, and
        // only finger 1's hold gives Held.
        Assert.Equal("Held", Frame(At(1, TouchPhase.Stationary, 10), At(2, TouchPhase.Began, 20)));
        Assert.Equal("Held", Frame(At(1, TouchPhase.Stationary, 10), At(2, TouchPhase.Ended, 20)));
    }

    [Fact]
    public void LostFingerFreesTheButtonSilently()
    {
        button.Start();
        Frame(At(0, TouchPhase.Began, 10));
        // Finger 0 is absent from this frame, so the button frees itself with no UpOutside and
        // shows the normal image again.
        Assert.Equal("", Frame());
        Assert.Same(normal, guiTexture.texture);
        Assert.Equal("Down", Frame(At(1, TouchPhase.Began, 10)));
        // Finger 1 is gone, so the button is freed silently again. Finger 2 never began on it and
        // claims nothing.
        Assert.Equal("", Frame(At(2, TouchPhase.Moved, 200)));
        Assert.Same(normal, guiTexture.texture);
        Assert.Equal("Down", Frame(At(3, TouchPhase.Began, 10)));
    }

    [Fact]
    public void EmptyMessageNameSkipsOnlyThatMessage()
    {
        // An empty name skips only TouchDown: the image still swaps, and Held and UpInside still
        // go out.
        button.functionTouchDown = "";
        button.Start();
        Assert.Equal("", Frame(At(0, TouchPhase.Began, 10)));
        Assert.Same(over, guiTexture.texture);
        Assert.Equal("Held", Frame(At(0, TouchPhase.Stationary, 10)));
        Assert.Equal("UpInside", Frame(At(0, TouchPhase.Ended, 10)));
    }

    [Fact]
    public void ResetBeforeStartLeavesTheTextureAlone()
    {
        guiTexture.texture = over;
        // Reset before Start does not put back the normal texture, and the over texture set just
        // above stays.
        button.Reset();
        Assert.Same(over, guiTexture.texture);
        guiTexture.texture = normal;
        button.Start();
        Assert.Equal("Down", Frame(At(0, TouchPhase.Began, 10)));
    }
}
