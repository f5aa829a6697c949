// Stand-in for uniSWF, the Flash renderer (not rebuilt): the display list, built from the
// placeholder layouts shipped with the game's resources; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

namespace pumpkin.display
{
    public class DisplayObject : EventDispatcher
    {
        public string name;
        public float x, y, scaleX = 1, scaleY = 1, alpha = 1;
        public bool visible = true;
        public readonly List<DisplayObject> children = new List<DisplayObject>();

        public DisplayObject getChildByName(string name) => children.Find(c => c.name == name);
    }

    public class DisplayObjectContainer : DisplayObject
    {
        public T getChildByName<T>(string name) where T : DisplayObject => (T)getChildByName(name);

        public void addChild(DisplayObject child)
        {
            children.Remove(child);
            children.Add(child);
        }
    }

    public class MovieClip : DisplayObjectContainer
    {
        public readonly Dictionary<string, int> labels = new Dictionary<string, int>();
        public int currentFrame = 1, totalFrames = 1;
        public bool playing = true, mouseChildrenEnabled;

        internal MovieClip() { }

        // "File.swf:symbol"
        public MovieClip(string linkage)
        {
            var parts = linkage.Split(':');
            pumpkin.swf.Layout.Build(this, parts[0], parts[1]);
        }

        // The label of this frame, or of the last one before it that has one.
        public string currentLabel => labels.Where(l => l.Value <= currentFrame).OrderBy(l => l.Value).LastOrDefault().Key;

        public void gotoAndStop(int frame) { currentFrame = frame; playing = false; }
        public void gotoAndStop(string label) => gotoAndStop(labels[label]);
        public void gotoAndPlay(int frame) { currentFrame = frame; playing = true; }
        public void play() => playing = true;
        public void stop() => playing = false;

        // A playing clip moves one frame a frame, and loops.
        internal void Advance()
        {
            if (playing) currentFrame = currentFrame % totalFrames + 1;
            foreach (var clip in children.OfType<MovieClip>()) clip.Advance();
        }
    }

    public class Stage : DisplayObjectContainer
    {
        DisplayObject focused;

        public DisplayObject focus
        {
            get => focused;
            set
            {
                focused?.dispatchEvent(new FocusEvent(FocusEvent.FOCUS_OUT));
                focused = value;
                value?.dispatchEvent(new FocusEvent(FocusEvent.FOCUS_IN));
            }
        }
    }
}

namespace pumpkin.text
{
    public class TextField : DisplayObject
    {
        public string text = "", type = "dynamic";
    }

    public static class TextFieldType
    {
        public const string INPUT = "input";
    }
}

namespace pumpkin.swf
{
    // Reads a placeholder layout: a line a clip or text field, its path inside the symbol, then
    // "text", or its frame count and its labels as label:frame.
    public static class Layout
    {
        public static void Build(MovieClip clip, string file, string symbol)
        {
            clip.name = symbol;
            foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Assets/Resources", file + ".txt")))
            {
                var words = line.Split(' ');
                var path = words[0].Split('/');
                if (path[0] != symbol) continue;
                DisplayObject parent = clip;
                for (int i = 1; i < path.Length - 1; i++) parent = parent.getChildByName(path[i]);
                var o = path.Length == 1 ? clip : words[1] == "text" ? new TextField() : (DisplayObject)new MovieClip();
                if (o is MovieClip m)
                {
                    m.totalFrames = int.Parse(words[1]);
                    foreach (var label in words.Skip(2)) m.labels[label.Split(':')[0]] = int.Parse(label.Split(':')[1]);
                }
                if (o == clip) continue;
                o.name = path[^1];
                ((DisplayObjectContainer)parent).addChild(o);
            }
        }
    }
}

// The behaviour on a scene's camera that owns the Stage.
public class MovieClipOverlayCameraBehaviour : MonoBehaviour
{
    static MovieClipOverlayCameraBehaviour current;
    public static MovieClipOverlayCameraBehaviour instance => current ? current : null;
    public readonly Stage stage = new Stage();
    public bool enableMouse;

    public MovieClipOverlayCameraBehaviour() { current = this; }

    void LateUpdate()
    {
        foreach (var clip in stage.children.OfType<MovieClip>()) clip.Advance();
    }
}
