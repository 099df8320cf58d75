using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The typed commands. OBJECT is an active object's name; NAME#N picks the N-th of that name.
    /// Every command but show, prefs and wait plays one frame after it acts.
    /// </summary>
    public static class Commands
    {
        public const string Help = "scene NAME | click OBJECT | press OBJECT | release OBJECT | type OBJECT TEXT | pick OBJECT INDEX | down | up | move DX DY | wait SECONDS | show | prefs";

        private static readonly string[] _intKeys = { "CharacterType", "SelectStage", "ItemDropLevel", "TicketCount", "AdSenceButton" };

        public static string Run(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "scene":
                    SceneManager.LoadScene(rest);
                    EngineHost.Step();
                    return "scene: " + SceneManager.GetActiveScene().name;
                case "click":
                    return Act(rest, go => EngineHost.Click(go) ? "clicked " + rest : rest + " can't be clicked now");
                case "press":
                    return Act(rest, go => Pointer(go, true));
                case "release":
                    return Act(rest, go => Pointer(go, false));
                case "type":
                    string[] field = rest.Split(' ', 2);
                    return Act(field[0], go => Type(go, field.Length > 1 ? field[1] : ""));
                case "pick":
                    int space = rest.LastIndexOf(' ');
                    return Act(rest.Substring(0, Math.Max(space, 0)), go => Pick(go, int.Parse(rest.Substring(space + 1))));
                case "down":
                    EngineHost.FingerDown();
                    EngineHost.Step();
                    return "finger down";
                case "up":
                    EngineHost.FingerUp();
                    EngineHost.Step();
                    return "finger up";
                case "move":
                    float[] delta = rest.Split(' ').Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
                    EngineHost.MoveFinger(delta[0], delta[1]);
                    EngineHost.Step();
                    return "finger moved";
                case "wait":
                    EngineHost.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    return "waited " + rest + " s";
                case "show":
                    return Show();
                case "prefs":
                    return Prefs();
                default:
                    return "commands: " + Help;
            }
        }

        public static GameObject Find(string name)
        {
            int hash = name.LastIndexOf('#');
            int nth = 1;
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth))
            {
                name = name.Substring(0, hash);
            }
            return EngineHost.Objects.Where(go => go.name == name).Skip(nth - 1).FirstOrDefault();
        }

        private static string Act(string name, Func<GameObject, string> action)
        {
            GameObject go = Find(name);
            if (go == null)
            {
                return "no active object " + name;
            }
            string result = action(go);
            EngineHost.Step();
            return result;
        }

        private static string Pointer(GameObject go, bool down)
        {
            var pointer = go.GetComponent<PointerEvents>();
            if (pointer == null)
            {
                return go.name + " takes no press";
            }
            (down ? pointer.down : pointer.up).Invoke();
            return (down ? "pressed " : "released ") + go.name;
        }

        private static string Type(GameObject go, string text)
        {
            var input = go.GetComponent<InputField>();
            if (input == null)
            {
                return go.name + " is no input field";
            }
            input.text = text;
            return go.name + " = \"" + text + "\"";
        }

        private static string Pick(GameObject go, int index)
        {
            var dropdown = go.GetComponent<Dropdown>();
            if (dropdown == null)
            {
                return go.name + " is no dropdown";
            }
            dropdown.value = index;
            return go.name + " #" + index;
        }

        /// <summary>
        /// The scene, then what each active object shows, then what was heard and animated since the
        /// last show; entries that read the same are counted.
        /// </summary>
        private static string Show()
        {
            var entries = new List<string>();
            foreach (GameObject go in EngineHost.Objects)
            {
                var parts = new List<string>();
                Text text = go.GetComponent<Text>();
                TextMeshProUGUI tmp = go.GetComponent<TextMeshProUGUI>();
                InputField input = go.GetComponent<InputField>();
                Dropdown dropdown = go.GetComponent<Dropdown>();
                Slider slider = go.GetComponent<Slider>();
                Image image = go.GetComponent<Image>();
                SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer>();
                Button button = go.GetComponent<Button>();
                if (text != null) parts.Add("\"" + text.text + "\"");
                if (tmp != null) parts.Add("\"" + tmp.text + "\"");
                if (input != null) parts.Add("input \"" + input.text + "\"");
                if (dropdown != null) parts.Add("dropdown [" + string.Join(", ", dropdown.options.Select(option => option.text)) + "] #" + dropdown.value);
                if (slider != null) parts.Add(string.Format(CultureInfo.InvariantCulture, "slider {0:0.##}/{1:0.##}", slider.value, slider.maxValue));
                if (image != null && image.sprite != null) parts.Add("sprite " + image.sprite.name);
                if (spriteRenderer != null && spriteRenderer.sprite != null) parts.Add("sprite " + spriteRenderer.sprite.name);
                if (spriteRenderer != null) parts.Add("at " + Coordinate(go.transform.position.x) + "," + Coordinate(go.transform.position.y));
                if (button != null) parts.Add(button.interactable ? "button on" : "button off");
                if (parts.Count > 0)
                {
                    entries.Add(go.name + ": " + string.Join("  ", parts));
                }
            }

            var heard = new List<string>();
            var animated = new List<string>();
            foreach ((Component source, object detail) in EngineHost.TakePlayed())
            {
                if (source is AudioSource sound)
                {
                    int place = Array.IndexOf(sound.GetComponentsInChildren<AudioSource>(), sound) + 1;
                    heard.Add(string.Format(CultureInfo.InvariantCulture, "{0}#{1} pitch {2:0.##}", sound.name, place, detail));
                }
                else
                {
                    animated.Add(source.name + ": " + (detail ?? "effect"));
                }
            }
            string shown = "scene: " + SceneManager.GetActiveScene().name + string.Concat(Counted(entries).Select(entry => "\n" + entry));
            if (heard.Count > 0) shown += "\nheard: " + string.Join(", ", Counted(heard));
            if (animated.Count > 0) shown += "\nanimated: " + string.Join(", ", Counted(animated));
            return shown;
        }

        /// <summary>Two decimals at most; a tiny negative reads 0, not -0.</summary>
        private static string Coordinate(float value)
        {
            float rounded = (float)Math.Round(value, 2);
            return (rounded == 0 ? 0 : rounded).ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>Each entry once, first seen first, with "xN" where it came N times.</summary>
        private static IEnumerable<string> Counted(List<string> entries)
        {
            return entries.GroupBy(entry => entry).Select(group => group.Key + (group.Count() > 1 ? "  x" + group.Count() : ""));
        }

        private static string Prefs()
        {
            var lines = new List<string>
            {
                "CharacterLevel = " + string.Join(",", PlayerPrefsX.GetIntArray("CharacterLevel")),
                "CharacterEXP = " + string.Join(",", PlayerPrefsX.GetFloatArray("CharacterEXP").Select(exp => exp.ToString(CultureInfo.InvariantCulture))),
                "CharacterUnlock = " + string.Join(",", PlayerPrefsX.GetBoolArray("CharacterUnlock")),
                "StageUnlock = " + string.Join(",", PlayerPrefsX.GetBoolArray("StageUnlock")),
                "PointItemCount = " + PlayerPrefs.GetFloat("PointItemCount").ToString(CultureInfo.InvariantCulture),
                "AdShowTimeData = " + PlayerPrefs.GetString("AdShowTimeData")
            };
            lines.AddRange(_intKeys.Select(key => key + " = " + PlayerPrefs.GetInt(key)));
            return string.Join("\n", lines);
        }
    }
}
