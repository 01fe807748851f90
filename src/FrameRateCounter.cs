using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


/// <summary>
/// A simple FPS (frames per second) counter component.
/// </summary>
public class FrameRateCounter : DrawableGameComponent
{
    private ContentManager content;
    private SpriteBatch spriteBatch;
    public SpriteFont spriteFont;

    private int frameRate;
    private int frameCounter;
    private TimeSpan elapsedTime = TimeSpan.Zero;

    /// <summary>
    /// Creates the counter component.
    /// </summary>
    public FrameRateCounter( Game game )
        : base( game )
    {
        // This manager loads nothing here and only gets unloaded below; spriteFont is set from
        // outside.
        content = new ContentManager( game.Services );
    }

    /// <summary>
    /// Loads graphics content for this game component.
    /// </summary>
    protected override void LoadContent()
    {
        // Create the sprite batch
        spriteBatch = new SpriteBatch( GraphicsDevice );
    }

    /// <summary>
    /// Unloads graphics content for this game component.
    /// </summary>
    protected override void UnloadContent()
    {
        spriteBatch.Dispose();
        content.Unload();
    }

    #region Update and Draw
    /// <summary>
    /// Updates the frame rate.
    /// </summary>
    public override void Update( GameTime gameTime )
    {
        // Update our frame rate
        elapsedTime += gameTime.ElapsedGameTime;
        // Once a second the draws counted become the shown rate. Any extra time is kept, so the
        // one second windows don't drift.
        if ( elapsedTime > TimeSpan.FromSeconds( 1 ) )
        {
            elapsedTime -= TimeSpan.FromSeconds( 1 );
            frameRate = frameCounter;
            frameCounter = 0;
        }
    }

    /// <summary>
    /// Draws the game component.
    /// </summary>
    public override void Draw( GameTime gameTime )
    {
        // Counted in Draw, not Update, so the figure is rendered frames per second, which can
        // differ from updates when frames are skipped.
        frameCounter++;

        string fps = string.Format( "{0}", frameRate );

        // Begin and End run even with no font set, which leaves spriteBatch required before the
        // first Draw.
        spriteBatch.Begin();
        if ( spriteFont != null )
        {
            // Draw a shaded version of the text, followed by a normal version.
            // This is so that no matter what background the text is drawn over,
            // the player will always be able to read the frame rate.
            spriteBatch.DrawString( spriteFont, fps, new Vector2( 0, 0 ), Color.Black );
            // The one pixel offset against the black copy gives a shadow edge.
            spriteBatch.DrawString( spriteFont, fps, new Vector2( 1, 0 ), Color.White );
        }
        spriteBatch.End();
    }
    #endregion
}
