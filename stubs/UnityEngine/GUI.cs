// Stand-in for the game engine (UnityEngine): the immediate-mode GUI. Nothing is rendered: what each
// OnGUI pass draws (texts, buttons, texture names, with their screen rectangles) is kept in a list,
// and that list is the screen. A button answers true in the frame the pointer is released over it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperCenter, MiddleCenter, LowerCenter, LowerRight }
    public enum FontStyle { Normal, BoldAndItalic }
    public enum ScaleMode { ScaleToFit }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public Font font;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        /// <summary>One thing drawn: its kind (Button, Label, Texture, Box, TextArea), its text or texture name, and where.</summary>
        public sealed class Drawn
        {
            public string kind, text;
            public Rect rect;
            public override string ToString() { return kind + " \"" + text + "\""; }
        }

        internal static readonly List<Drawn> drawn = new List<Drawn>();
        static readonly Stack<Vector2> scrollOffsets = new Stack<Vector2>();
        static Vector2 offset;
        public static Color backgroundColor = Color.white;
        public static int depth;
        public static GUISkin skin;

        internal static void Reset()
        {
            drawn.Clear();
            scrollOffsets.Clear();
            offset = Vector2.zero;
        }

        static Rect Draw(string kind, string text, Rect r)
        {
            Rect onScreen = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
            drawn.Add(new Drawn { kind = kind, text = text, rect = onScreen });
            return onScreen;
        }

        static bool Pressed(Rect onScreen)
        {
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && onScreen.Contains(new Vector2(m.x, Screen.height - m.y));
        }

        static string Name(Texture t) { return t == null ? string.Empty : t.name; }

        public static bool Button(Rect position, string text) { return Pressed(Draw("Button", text, position)); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
        public static bool Button(Rect position, Texture image) { return Pressed(Draw("Button", Name(image), position)); }
        public static void Label(Rect position, string text) { Draw("Label", text, position); }
        public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", text, position); }
        public static void Label(Rect position, Texture image) { Draw("Texture", Name(image), position); }
        public static void DrawTexture(Rect position, Texture image) { Draw("Texture", Name(image), position); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }
        public static void Box(Rect position, string text) { Draw("Box", text, position); }
        public static string TextArea(Rect position, string text, GUIStyle style)
        {
            Draw("TextArea", text, position);
            return text;
        }

        /// <summary>Content drawn until EndScrollView is placed inside position, moved by the scroll.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            scrollOffsets.Push(offset);
            offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
            return scrollPosition;
        }

        public static void EndScrollView() { offset = scrollOffsets.Pop(); }
    }
}
