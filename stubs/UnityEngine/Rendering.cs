// Stand-in for the Unity engine's rendering and audio objects: nothing is drawn or played; the
// objects keep the values set on them (materials keep shader, queue, keywords and properties).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { Null = 4, Direct3D11 = 2 }

    public enum ShaderPropertyType { Color, Vector, Float, Range, Texture }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }

    public class AudioMixer : Object
    {
        public AudioMixerGroup outputAudioMixerGroup;
    }
}

namespace UnityEngine
{
    using UnityEngine.Rendering;

    [Flags]
    public enum MaterialGlobalIlluminationFlags { None = 0 }

    public class Shader : Object
    {
        public readonly List<(string name, ShaderPropertyType type)> properties = new List<(string, ShaderPropertyType)>();

        public int renderQueue = 2000;
        public bool isSupported = true;
        public int passCount = 1;

        /// <summary>The live shader with that name; none exists unless something made it.</summary>
        public static Shader Find(string name) => Live.OfType<Shader>().FirstOrDefault(s => s.name == name);

        public int GetPropertyCount() => properties.Count;
        public string GetPropertyName(int index) => properties[index].name;
        public ShaderPropertyType GetPropertyType(int index) => properties[index].type;
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        private int _renderQueue = -1;
        private Shader _shader;

        public Material(Material source)
        {
            _shader = source._shader;
            name = source.name;
            _renderQueue = source._renderQueue;
            shaderKeywords = (string[])source.shaderKeywords.Clone();
            enableInstancing = source.enableInstancing;
            globalIlluminationFlags = source.globalIlluminationFlags;
            doubleSidedGI = source.doubleSidedGI;
            foreach (var p in source._props) _props[p.Key] = p.Value;
        }

        public Shader shader
        {
            get => _shader;
            set => _shader = value;
        }

        public int renderQueue
        {
            get => _renderQueue >= 0 ? _renderQueue : _shader != null ? _shader.renderQueue : 2000;
            set => _renderQueue = value;
        }

        public string[] shaderKeywords = Array.Empty<string>();
        public bool enableInstancing;
        public MaterialGlobalIlluminationFlags globalIlluminationFlags;
        public bool doubleSidedGI;

        public bool HasProperty(string name) =>
            _props.ContainsKey(name) || (_shader != null && _shader.properties.Any(p => p.name == name));

        private T Get<T>(string key, T fallback) => _props.TryGetValue(key, out var v) && v is T t ? t : fallback;

        public float GetFloat(string name) => Get(name, 0f);
        public void SetFloat(string name, float value) => _props[name] = value;
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetColor(string name, Color value) => _props[name] = value;
        public Vector4 GetVector(string name) => Get(name, Vector4.zero);
        public void SetVector(string name, Vector4 value) => _props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetTexture(string name, Texture value) => _props[name] = value;
        public Vector2 GetTextureScale(string name) => Get(name + "#scale", Vector2.one);
        public void SetTextureScale(string name, Vector2 value) => _props[name + "#scale"] = value;
        public Vector2 GetTextureOffset(string name) => Get(name + "#offset", Vector2.zero);
        public void SetTextureOffset(string name, Vector2 value) => _props[name + "#offset"] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = Array.Empty<Material>();

        /// <summary>This renderer's own materials.</summary>
        public Material[] materials
        {
            // The getter returns the shared array itself, so edits reach every renderer that uses
            // those materials; Unity's materials getter instead gives this renderer its own
            // instanced copies.
            get => sharedMaterials;
            set => sharedMaterials = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
    }

    public static class SystemInfo
    {
        /// <summary>The stand-in renders nothing: it reports the device the host sets
        /// (Direct3D11 by default, as a client with a screen would).</summary>
        public static GraphicsDeviceType graphicsDeviceType { get; set; } = GraphicsDeviceType.Direct3D11;
    }
}
