// Part of the XNA 3.1 stand-in: sprite batch; sprites draw nothing, strings are shown on the game window.

namespace Microsoft.Xna.Framework.Graphics
{
    public class SpriteBatch
    {
        private GraphicsDevice m_device;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            m_device = graphicsDevice;
        }

        public void Begin() { }
        public void Begin(SpriteBlendMode blendMode) { }
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode) { }
        public void End() { }

        /// <summary>
        /// Draw paints nothing here, where XNA draws the sprite by End.
        /// </summary>
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color) { }
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color) { }
        public void Draw(Texture2D texture, Vector2 position, Color color) { }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            m_device.drawText(text, position, spriteFont.LineSpacing, color);
        }
    }
}
