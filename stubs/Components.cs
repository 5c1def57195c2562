// Stand-in for Unity's built-in components: physics, audio, rendering and terrain hold their
// fields only (nothing is simulated or drawn); Gizmos keeps a list of what was drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing here ever sets isPlaying back to false, whereas Unity clears it once the clip
        /// stops.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : default;

        public override string ToString() => name + string.Concat(colors.Select(c => " " + c.Key + "=" + c.Value));
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// In this stub the material is created empty on first use and named after the game object,
        /// whereas Unity copies the shared material and names the copy after that material.
        /// </summary>
        Material instance;

        /// <summary>
        /// This renderer's own material instance.
        /// </summary>
        public Material material => instance ?? (instance = new Material { name = name + " (Instance)" });
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Canvas : Behaviour { }

    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain => FindObjectOfType<Terrain>();
        public TerrainData terrainData;
    }

    public class TerrainData : Object
    {
        float[,,] alphamaps;
        public Vector3 size;
        public int alphamapResolution;
        public int alphamapWidth => alphamapResolution;
        public int alphamapHeight => alphamapResolution;

        /// <summary>
        /// Layer weights, indexed [y, x, layer] as in Unity.
        /// </summary>
        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            // Before any SetAlphamaps call the map is null, so this throws. The layer count also
            // comes from the first map set, whereas Unity takes it from the terrain's layers.
            var result = new float[height, width, alphamaps.GetLength(2)];
            for (int i = 0; i < height; i++)
                for (int j = 0; j < width; j++)
                    for (int l = 0; l < alphamaps.GetLength(2); l++)
                        result[i, j, l] = alphamaps[y + i, x + j, l];
            return result;
        }

        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            alphamaps = alphamaps ?? new float[alphamapResolution, alphamapResolution, map.GetLength(2)];
            for (int i = 0; i < map.GetLength(0); i++)
                for (int j = 0; j < map.GetLength(1); j++)
                    for (int l = 0; l < map.GetLength(2); l++)
                        alphamaps[y + i, x + j, l] = map[i, j, l];
        }
    }

    public static class Gizmos
    {
        /// <summary>
        /// What was drawn, one line a call, placed by the matrix in force.
        /// </summary>
        public static readonly List<string> drawn = new List<string>();
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        static void Add(string shape, params object[] values) =>
            drawn.Add(shape + " " + string.Join(" ", values) + " " + color);

        public static void DrawCube(Vector3 center, Vector3 size) => Add("Cube", matrix.MultiplyPoint3x4(center), size);
        public static void DrawSphere(Vector3 center, float radius) => Add("Sphere", matrix.MultiplyPoint3x4(center), radius);
        public static void DrawWireSphere(Vector3 center, float radius) => Add("WireSphere", matrix.MultiplyPoint3x4(center), radius);
        public static void DrawLine(Vector3 from, Vector3 to) => Add("Line", matrix.MultiplyPoint3x4(from), matrix.MultiplyPoint3x4(to));
    }
}
