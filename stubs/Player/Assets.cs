// Stands in for the game's art and prefabs under Resources: blank textures, and prefabs carrying
// the components their loading code asks for.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    /// <summary>
    /// Host.LoadAsset: by path prefix; anything else is the engine's blank placeholder.
    /// </summary>
    public static class Assets
    {
        private static readonly List<KeyValuePair<string, Func<string, Component>>> prefabs = new List<KeyValuePair<string, Func<string, Component>>>
        {
            Row("Pets/", name => Scenes.Add<PetView>(name, null, v => v.renderers.Add(v.gameObject.AddComponent<MeshRenderer>())).gameObject.AddComponent<BoxCollider>()),
            Row("Mobs/", name => Scenes.Add<PackedSprite>(name)),
            Row("Items/", name => Scenes.Add<ItemView>(name)),
            Row("Elixir/", name => Scenes.Add<ElixirView>(name)),
            Row("Skills/", name => Scenes.Add<SkillView>(name)),
            Row("UI/MessageBoxInfo", name => Buttons(Scenes.Add<MessageBoxInfoView>(name))),
            Row("UI/MessageBoxShare", name => Buttons(Scenes.Add<MessageBoxShareView>(name, null, v => Rows(v, "moneyInfo", "expInfo")))),
            Row("UI/MessageBoxConfirm", name => Buttons(Scenes.Add<MessageBoxConfirmView>(name))),
            Row("UI/Hints/", name => Scenes.Add<TextHint>(name, null, h => h.message.gameObject.AddComponent<MeshRenderer>())),
            Row("Tutorial/", name => Scenes.Add<UIButton>(name))
        };

        public static Object Load(string path, Type type)
        {
            var name = path.Substring(path.LastIndexOf('/') + 1);
            if (path.StartsWith("Tower/") || path == "Arena/Background" || (path.StartsWith("Pets/") && type == typeof(Object)))
            {
                return new Texture2D { name = name };
            }
            foreach (var row in prefabs)
            {
                if (path.StartsWith(row.Key))
                {
                    return row.Value(name).gameObject;
                }
            }
            return null;
        }

        private static KeyValuePair<string, Func<string, Component>> Row(string prefix, Func<string, Component> build)
        {
            return new KeyValuePair<string, Func<string, Component>>(prefix, build);
        }

        /// <summary>Puts each named label of the view in a row of its own, which the view hides when empty.</summary>
        private static void Rows(Component view, params string[] labels)
        {
            foreach (var label in labels)
            {
                var row = new GameObject(label + "Row").transform;
                row.parent = view.transform;
                view.transform.Find(label).parent = row;
            }
        }

        /// <summary>The dialog's button objects (children named *Button) get their UIButton.</summary>
        private static Component Buttons(Component view)
        {
            foreach (var child in view.GetComponentsInChildren<Transform>())
            {
                if (child.name.EndsWith("Button"))
                {
                    child.gameObject.AddComponent<UIButton>();
                }
            }
            return view;
        }
    }
}
