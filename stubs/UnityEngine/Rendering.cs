// Stand-in for the Unity engine's rendering and audio objects: nothing is drawn or played; the
// objects keep the values set on them (materials keep shader, queue, keywords and properties).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { Null = 4, Direct3D11 = 2, Vulkan = 21 }

    public enum ShaderPropertyType { Color, Vector, Float, Range, Texture, Int }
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

        public AudioMixerGroup[] FindMatchingGroups(string subPath) =>
            Live.OfType<AudioMixerGroup>().Where(g => g.audioMixer == this && (string.IsNullOrEmpty(subPath) || g.name.Contains(subPath))).ToArray();
    }
}

namespace UnityEngine
{
    using UnityEngine.Rendering;

    [Flags]
    public enum MaterialGlobalIlluminationFlags { None = 0, RealtimeEmissive = 1, BakedEmissive = 2, EmissiveIsBlack = 4, AnyEmissive = 3 }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> Known = new Dictionary<string, Shader>();
        public readonly List<(string name, ShaderPropertyType type)> properties = new List<(string, ShaderPropertyType)>();

        public int renderQueue = 2000;
        public bool isSupported = true;
        public int passCount = 1;

        /// <summary>A shader is found by name once something (the host, a bundle) has made it;
        /// no shader exists until then.</summary>
        public static Shader Find(string name) => name != null && Known.TryGetValue(name, out var s) && s ? s : null;

        public static Shader Create(string name)
        {
            var s = new Shader { name = name };
            Known[name] = s;
            return s;
        }

        public int GetPropertyCount() => properties.Count;
        public string GetPropertyName(int index) => properties[index].name;
        public ShaderPropertyType GetPropertyType(int index) => properties[index].type;
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        private int _renderQueue = -1;
        private Shader _shader;

        public Material(Shader shader)
        {
            _shader = shader;
            if (shader != null) name = shader.name;
        }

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

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public bool HasProperty(string name) =>
            _props.ContainsKey(name) || (_shader != null && _shader.properties.Any(p => p.name == name));

        private T Get<T>(string key, T fallback) => _props.TryGetValue(key, out var v) && v is T t ? t : fallback;

        public float GetFloat(string name) => Get(name, 0f);
        public void SetFloat(string name, float value) => _props[name] = value;
        public int GetInt(string name) => Get(name, 0);
        public void SetInt(string name, int value) => _props[name] = value;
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

        public void EnableKeyword(string keyword)
        {
            if (!shaderKeywords.Contains(keyword)) shaderKeywords = shaderKeywords.Append(keyword).ToArray();
        }

        public void DisableKeyword(string keyword) => shaderKeywords = shaderKeywords.Where(k => k != keyword).ToArray();

        public bool IsKeywordEnabled(string keyword) => shaderKeywords.Contains(keyword);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = Array.Empty<Material>();

        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set => sharedMaterials = new[] { value };
        }

        public Material material
        {
            get => sharedMaterial;
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get => sharedMaterials;
            set => sharedMaterials = value;
        }

        public Bounds bounds => new Bounds(transform.position, Vector3.one);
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

    public class LineRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
    }

    public class ParticleSystem : Component
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _params = new Dictionary<string, object>();
        public float speed = 1f;

        public void SetTrigger(string name) => _params[name] = true;
        public void ResetTrigger(string name) => _params.Remove(name);
        public void SetBool(string name, bool value) => _params[name] = value;
        public bool GetBool(string name) => _params.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => _params[name] = value;
        public float GetFloat(string name) => _params.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => _params[name] = value;
        public int GetInteger(string name) => _params.TryGetValue(name, out var v) && v is int i ? i : 0;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindAnyObjectByType<Camera>();
    }

    public static class SystemInfo
    {
        /// <summary>The stand-in renders nothing: it reports the device the host sets
        /// (Direct3D11 by default, as a client with a screen would).</summary>
        public static GraphicsDeviceType graphicsDeviceType { get; set; } = GraphicsDeviceType.Direct3D11;
    }
}
