// Part of the XNA 3.1 stand-in: effects; a blank effect takes any parameter and pass, and draws nothing.

namespace Microsoft.Xna.Framework.Graphics
{
    public class Effect : GraphicsResource
    {
        private EffectParameterCollection m_parameters = new EffectParameterCollection();
        private EffectTechnique m_technique = new EffectTechnique();

        /// <summary>The blank placeholder ContentManager loads in place of a missing effect.</summary>
        internal Effect() { }

        public EffectParameterCollection Parameters { get { return m_parameters; } }
        public EffectTechnique CurrentTechnique { get { return m_technique; } }

        public void Begin() { }
        public void End() { }
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device, EffectPool effectPool) { }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Texture2D Texture { get; set; }
        public bool TextureEnabled { get; set; }
        public bool VertexColorEnabled { get; set; }
        public Vector3 DiffuseColor { get; set; }
        public float Alpha { get; set; }
    }

    public class EffectPool
    {
    }

    public class EffectParameter
    {
        public void SetValue(Matrix value) { }
        public void SetValue(Vector4 value) { }
        public void SetValue(float value) { }
        public void SetValue(int value) { }
    }

    public class EffectParameterCollection
    {
        private EffectParameter m_parameter = new EffectParameter();

        /// <summary>
        /// Every name gives one shared parameter that ignores its values, while in XNA a name the
        /// effect does not define gives null.
        /// </summary>
        public EffectParameter this[string name] { get { return m_parameter; } }
    }

    public class EffectTechnique
    {
        private EffectPassCollection m_passes = new EffectPassCollection();

        public EffectPassCollection Passes { get { return m_passes; } }
    }

    public class EffectPassCollection
    {
        private EffectPass m_pass = new EffectPass();

        public EffectPass this[int index] { get { return m_pass; } }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }
}
