/*
 * Drives a ControllerGUIButton from standard input, treating each line as one frame of touches.
 * Touches are separated by semicolons, and each one is written as a finger id, a TouchPhase name,
 * and x and y. The button sends its messages to a Receiver on a second GameObject, which prints
 * each message name. After each frame the program prints the name of the texture the button's
 * GUITexture now shows, either normal or over.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each method prints its own name, so the console shows which message the button sent.
    /// </summary>
    public class Receiver : MonoBehaviour
    {
        public virtual void TouchDown() { Console.WriteLine("TouchDown"); }
        public virtual void TouchedDownAndContinue() { Console.WriteLine("TouchedDownAndContinue"); }
        public virtual void TouchUpInside() { Console.WriteLine("TouchUpInside"); }
        public virtual void TouchUpOutside() { Console.WriteLine("TouchUpOutside"); }
    }

    public static void Main(string[] args)
    {
        GameObject buttonObject = new GameObject();
        GUITexture guiTexture = buttonObject.AddComponent<GUITexture>();
        guiTexture.texture = new Texture { name = "normal" };
        guiTexture.pixelInset = new Rect(0, 0, 100, 50);
        ControllerGUIButton button = buttonObject.AddComponent<ControllerGUIButton>();
        button.imageOver = new Texture { name = "over" };
        button.scriptControllerGUI = new GameObject().AddComponent<Receiver>();
        // Exactly four arguments replace the four message names in order, and any other count
        // keeps the defaults. A name with no matching Receiver method makes SendMessage report on
        // standard error.
        string[] names = args.Length == 4 ? args : new[] { "TouchDown", "TouchedDownAndContinue", "TouchUpInside", "TouchUpOutside" };
        button.functionTouchDown = names[0];
        button.functionTouchedDownAndContinue = names[1];
        button.functionTouchUpInside = names[2];
        button.functionTouchUpOutside = names[3];
        // Start runs once before the first frame, as each test also does before sending touches.
        button.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The line "0 Began 10 20; 1 Moved 300 5" gives two touches. An empty line gives none.
            Input.touches = Array.ConvertAll(line.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries), ParseTouch);
            button.OnGUI();
            Console.WriteLine("image " + guiTexture.texture.name);
        }
    }

    static Touch ParseTouch(string text)
    {
        // Too few parts, a non-numeric id or coordinate, or an unknown phase name throws here and
        // ends the program.
        string[] parts = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return new Touch
        {
            fingerId = int.Parse(parts[0]),
            phase = Enum.Parse<TouchPhase>(parts[1]),
            position = new Vector2(float.Parse(parts[2], CultureInfo.InvariantCulture), float.Parse(parts[3], CultureInfo.InvariantCulture))
        };
    }
}
