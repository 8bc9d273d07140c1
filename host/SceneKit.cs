// The start's scene kit: what the Unity editor does when a scene loads. It creates objects, sets
// serialized fields as the inspector would and wires buttons to the methods the inspector names.
using System;
using System.Collections.Generic;
using System.Reflection;
using Com.Peltaria.Common.GamePlay;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds a scene: roots are made inactive, filled, and activated together by End, so every
    /// script's fields are set before its Awake runs, as when Unity loads a scene.
    /// </summary>
    public static class SceneKit
    {
        private static readonly List<GameObject> pendingRoots = new List<GameObject>();

        /// <summary>Seconds the dice's rolling clip runs before its end event.</summary>
        private const float DiceClipLength = 0.6f;

        /// <summary>A new object with a RectTransform; a root stays inactive until End.</summary>
        public static GameObject Make(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent == null)
            {
                go.SetActive(false);
                pendingRoots.Add(go);
            }
            go.AddComponent<RectTransform>();
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        /// <summary>A new object carrying a component of type T.</summary>
        public static T Make<T>(string name, Transform parent = null) where T : Component
        {
            return Make(name, parent).AddComponent<T>();
        }

        /// <summary>An inactive child: a panel or pop-up that the scripts open.</summary>
        public static GameObject Hidden(string name, Transform parent)
        {
            GameObject go = Make(name, parent);
            go.SetActive(false);
            return go;
        }

        /// <summary>Activates the roots made since the last End, in the order they were made.</summary>
        public static void End()
        {
            List<GameObject> roots = new List<GameObject>(pendingRoots);
            pendingRoots.Clear();
            foreach (GameObject go in roots)
            {
                go.SetActive(true);
            }
        }

        /// <summary>Sets a serialized field (public or private, in the class or a base class).</summary>
        public static void Set(object target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>A Text child showing the given text.</summary>
        public static Text Text(string name, Transform parent, string text = "")
        {
            Text label = Make<Text>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>A Button child with an Image, wired to the given method.</summary>
        public static Button Button(string name, Transform parent, UnityAction onClick = null)
        {
            GameObject go = Make(name, parent);
            go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }

        /// <summary>An Image child.</summary>
        public static Image Image(string name, Transform parent)
        {
            return Make<Image>(name, parent);
        }

        /// <summary>A blank sprite standing in for missing art.</summary>
        public static Sprite Sprite(string name)
        {
            Sprite sprite = UnityEngine.Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = name;
            return sprite;
        }

        /// <summary>Blank sprites named prefix0..prefixN-1.</summary>
        public static Sprite[] Sprites(string prefix, int count)
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++)
            {
                sprites[i] = Sprite(prefix + i);
            }
            return sprites;
        }

        /// <summary>
        /// The dice both boards share (one prefab in Unity): a Button "Dice" with DiceRoll's own
        /// Animator ("Start" trigger, no event), and its child "DiceImage" whose rolling clip's
        /// Animator sends OnDiceAnimationCompleted to DiceAnimationHandler only, with the faces
        /// Face1 to Face6.
        /// </summary>
        public static DiceRoll Dice(Transform parent)
        {
            Button button = Button("Dice", parent);
            GameObject dice = button.gameObject;
            dice.AddComponent<EventTrigger>();
            dice.AddComponent<Animator>();
            DiceRoll diceRoll = dice.AddComponent<DiceRoll>();
            Image diceImage = Image("DiceImage", dice.transform);
            Animator clipAnimator = diceImage.gameObject.AddComponent<Animator>();
            foreach (string trigger in new[] { "Start", "StartDouble", "StartSix" })
            {
                clipAnimator.AddEvent(trigger, "OnDiceAnimationCompleted", DiceClipLength);
            }
            DiceAnimationHandler animationHandler = diceImage.gameObject.AddComponent<DiceAnimationHandler>();
            animationHandler.animator = clipAnimator;
            animationHandler.parent = dice.transform;
            GameObject[] faces = new GameObject[6];
            for (int n = 1; n <= 6; n++)
            {
                faces[n - 1] = Text("Face" + n, diceImage.transform, n.ToString()).gameObject;
                faces[n - 1].SetActive(n == 1);
            }
            Set(diceRoll, "dices", faces);
            Set(diceRoll, "diceAnimationHandler", animationHandler);
            Set(diceRoll, "diceImage", diceImage);
            Set(diceRoll, "whiteDice", Sprite("WhiteDice"));
            Set(diceRoll, "redDice", Sprite("RedDice"));
            Set(diceRoll, "circles", new Image[0]);
            Set(diceRoll, "doubleSprites", Sprites("DoubleDice", 6));
            Set(diceRoll, "diceAnimator", clipAnimator);
            return diceRoll;
        }
    }
}
