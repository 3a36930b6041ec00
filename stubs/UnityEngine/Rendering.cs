// Stand-in for Unity's rendering, animation, effect and immediate-mode GUI types: they record what
// the game sets; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
    }
    public class MeshRenderer : Renderer
    {
        MaterialPropertyBlock m_Block = new MaterialPropertyBlock();
        public void GetPropertyBlock(MaterialPropertyBlock properties) { properties.m_Values = new Dictionary<string, object>(m_Block.m_Values); }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { m_Block = properties; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> m_Values = new Dictionary<string, object>();
        public void SetColor(string name, Color value) { m_Values[name] = value; }
    }

    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 100f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return EngineHost.SceneObjects().OfType<Camera>()
                    .FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Screen pixels map to world units at a fixed 100 per unit around the screen centre,
            // with z as the distance along forward. Unity instead maps through the camera's
            // projection.
            return transform.position + transform.right * ((position.x - Screen.width / 2f) / PixelsPerUnit)
                + transform.up * ((position.y - Screen.height / 2f) / PixelsPerUnit) + transform.forward * position.z;
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
        }
    }

    public class ParticleSystem : Component
    {
        public int PlayCount { get; private set; }
        public int EmittedCount { get; private set; }
        public void Play() { PlayCount++; }
        public void Emit(int count) { EmittedCount += count; }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        public readonly List<string> Triggers = new List<string>();
        public string CurrentState { get; private set; }
        public readonly Dictionary<int, float> LayerWeights = new Dictionary<int, float>();

        public void SetBool(string name, bool value) { Parameters[name] = value; }
        public void SetInteger(string name, int value) { Parameters[name] = value; }
        public void SetTrigger(string name) { Triggers.Add(name); }
        /// <summary>
        /// The state is taken at once and the duration is ignored, whereas Unity blends into the
        /// state over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) { CurrentState = stateName; }
        public void SetLayerWeight(int layerIndex, float weight) { LayerWeights[layerIndex] = weight; }
    }

    public class AnimationClip : Object { }
    public class AnimationState
    {
        public float speed { get; set; } = 1f;
    }
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        public AnimationClip clip { get; set; } = new AnimationClip { name = "Default" };
        public int PlayCount { get; private set; }
        public bool Play() { PlayCount++; return true; }
        public AnimationState this[string name]
        {
            get
            {
                if (!m_States.TryGetValue(name, out AnimationState state)) m_States[name] = state = new AnimationState();
                return state;
            }
        }
    }

    public enum TextAnchor { UpperLeft }
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float x, y, width, height;
    }
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
    public static class GUI
    {
        /// <summary>The last label drawn: nothing is drawn, the text is kept.</summary>
        public static string LastLabel { get; private set; }
        public static void Label(Rect position, string text, GUIStyle style) { LastLabel = text; }
    }
}
