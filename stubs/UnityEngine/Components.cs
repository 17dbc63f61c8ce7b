// Plain stand-in for Unity (UnityEngine, UnityEngine.AI): the components and attributes that the
// game's scripts use, keeping their values and nothing more. Not Unity itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The size here is fixed at 1080 by 1920 pixels, whereas Unity's camera takes its pixel
        /// size from the screen or its target texture.
        /// </summary>
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object value) ? (int)value : 0;
    }

    public class AnimationCurve
    {
        float timeStart, valueStart, timeEnd, valueEnd;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };
        }

        public float Evaluate(float time) => valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0, 1);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystemForceField : Behaviour
    {
        public float length = 1;
    }

    public struct LayerMask
    {
        public int value;
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.AI
{
    // No navmesh is baked: setting nextPosition moves the agent's object there.
    public class NavMeshAgent : Behaviour
    {
        public Vector3 nextPosition
        {
            get => transform.position;
            set => transform.position = value;
        }
    }
}
