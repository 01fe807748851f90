using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using System.Xml;

namespace BasicXNAProject
{
    /// <summary>
    /// Holds data for an animation in the sprite sheet
    /// </summary>
    public class Animation
    {
        //how many frames this animation
        public int mNumFrames;

        //whether the animation loops or stops on the last frame
        public bool mLoop;

        //seconds each frame should last for
        public float mFrameDuration;

        //the coordinate in the sprite sheet of each frame
        public Vector2 mTopLeft;

        //the size of each frame
        public Vector2 mSize;

        //the name of the animation
        public String mName;
    }

    /// <summary>
    /// Contains rendering information for a particular frame of the animation
    /// This is used for motion blur.
    /// </summary>
    public class MotionBlurFrame
    {
        //rectangle we're drawing in the spritesheet
        public Rectangle mRectangle;

        //position we rendered at
        public Vector2 mPosition;

        //if sprite should be flipped horizontally
        public bool mFlipHorizontal;
    }

    /// <summary>
    /// Holds data for all the animations that can be in a particular entity
    /// </summary>
    public class AnimationData
    {
        //sprite sheet texture with all the frames in it
        public Texture2D mSpriteSheet;

        //the animations that can be played
        public List<Animation> mAnimations;

        //the name of the folder that the sprite sheet is in
        public String mFolderName;

        //reference to the base game class
        private Game1 mGame;

        /// <summary>
        /// Creates the animation data for a particular object
        /// </summary>
        public AnimationData( Game1 game, String folderName )
        {
            mAnimations = new List<Animation>();
            mFolderName = folderName;
            mGame = game;
        }

        /// <summary>
        /// Loads the animation data from XML, including the
        /// texture for the spritesheet
        /// </summary>
        public void Load()
        {
            // Content paths are relative to the content root, but the XmlTextReader path below is
            // relative to the working directory, hence the explicit Content prefix.
            mSpriteSheet = mGame.Content.Load<Texture2D>( mFolderName + "//SpriteSheet" );

            // Disposed when Load returns or throws, which closes the file.
            using XmlTextReader reader = new XmlTextReader( "Content//" + mFolderName + "//Animdata.xml");
            // With the resolver set to null, no external DTDs or entities are fetched while
            // reading.
            reader.XmlResolver = null;
            while ( reader.Read() )
            {
                // A flat reader. Each field element sets the most recently opened Animation, so a
                // field element before the first Animation element throws on index -1.
                if ( reader.NodeType == XmlNodeType.Element && reader.Name == "Animation" )
                {
                    mAnimations.Add( new Animation() );
                }

                if ( reader.NodeType == XmlNodeType.Element && reader.Name == "name" )
                {
                    // ReadElementContentAs moves past the element. The next Read call can then
                    // skip a sibling element placed right after it with no whitespace between.
                    mAnimations[mAnimations.Count() - 1].mName = reader.ReadElementContentAsString();
                }

                if ( reader.NodeType == XmlNodeType.Element && reader.Name == "numFrames" )
                {
                    mAnimations[mAnimations.Count() - 1].mNumFrames = reader.ReadElementContentAsInt();
                }

                if ( reader.NodeType == XmlNodeType.Element && reader.Name == "loop" )
                {
                    mAnimations[mAnimations.Count() - 1].mLoop = reader.ReadElementContentAsBoolean();
                }

                if ( reader.NodeType == XmlNodeType.Element && reader.Name == "frameDuration" )
                {
                    mAnimations[mAnimations.Count() - 1].mFrameDuration = reader.ReadElementContentAsFloat();
                }

                if ( reader.NodeType == XmlNodeType.Element && reader.Name == "topLeftX" )
                {
                    mAnimations[mAnimations.Count() - 1].mTopLeft.X = reader.ReadElementContentAsInt();
                }

                if ( reader.NodeType == XmlNodeType.Element && reader.Name == "topLeftY" )
                {
                    mAnimations[mAnimations.Count() - 1].mTopLeft.Y = reader.ReadElementContentAsInt();
                }

                if ( reader.NodeType == XmlNodeType.Element && reader.Name == "sizeX" )
                {
                    mAnimations[mAnimations.Count() - 1].mSize.X = reader.ReadElementContentAsInt();
                }

                if ( reader.NodeType == XmlNodeType.Element && reader.Name == "sizeY" )
                {
                    mAnimations[mAnimations.Count() - 1].mSize.Y = reader.ReadElementContentAsInt();
                }
            }
        }
    }

    /// <summary>
    /// Animates a series of desired frames
    /// </summary>
    public class AnimatedSprite
    {
        //reference to our game
        private Game1 mGame;

        //data about all the available frames
        private AnimationData mAnimData;

        //current animation that's rendering
        private int mCurrentAnimation;

        //current frame that's rendering
        private int mCurrentFrame;

        //timer that resets at the start of each frame
        private float mTimer;

        //contains rendering information for previous frames when doing motion blur
        //(the oldest frame is first in the list)
        private List<MotionBlurFrame> mMotionBlur;

        //how many previous frames we should remember for motion blur
        private int mMaxMotionBlurFrames;

        //if we're doing the motion blur
        public bool mMotionBlurEnabled;

        //if we should flip the sprite horizontally
        public bool mFlipHorizontal;

        /// <summary>
        /// Creates a new sprite
        /// </summary>
        public AnimatedSprite( Game1 game, AnimationData animationData )
        {
            mGame = game;
            mAnimData = animationData;
            mCurrentFrame = 0;
            // Keeps up to 60 past frames, one second of trail at 60 draws per second.
            mMaxMotionBlurFrames = 60;
            mMotionBlurEnabled = false;
            mMotionBlur = new List<MotionBlurFrame>();
        }

        /// <summary>
        /// Draw our motion blurs using the additive spritebatch
        /// </summary>
        public void DrawAdditive( Vector2 position, Vector2 cameraPosition )
        {
            int framesToDraw = 0;
            foreach ( MotionBlurFrame frame in mMotionBlur )
            {
                Color c = Color.White;
                // Alpha rises with list position, since the oldest frames come first. With 60
                // frames the oldest is 0 and the newest is 49 of 255.
                c.A = (byte)( 50.0f * ( (float)framesToDraw / (float)mMaxMotionBlurFrames ) );
                // Uses the stored world position rather than the position parameter, so trails
                // stay where the sprite was while the camera moves.
                Vector2 renderCoord = frame.mPosition - cameraPosition;
                if ( frame.mFlipHorizontal )
                {
                    mGame.mSpriteBatch.Draw( mAnimData.mSpriteSheet, renderCoord, frame.mRectangle, c, 0.0f, new Vector2(), 1.0f, SpriteEffects.FlipHorizontally, 0.0f );
                }
                else
                {
                    mGame.mSpriteBatch.Draw( mAnimData.mSpriteSheet, renderCoord, frame.mRectangle, c );
                }
                ++framesToDraw;
            }
        }

        /// <summary>
        /// Draws the current frame of animation
        /// </summary>
        public void Draw( Vector2 position, Vector2 cameraPosition )
        {
            Animation animation = mAnimData.mAnimations[mCurrentAnimation];

            Rectangle rectangle = new Rectangle();
            rectangle.Width = (int)animation.mSize.X;
            rectangle.Height = (int)animation.mSize.Y;
            // Frames sit side by side in one row starting at mTopLeft. Frame 3 of a 32 wide
            // animation at x 64 starts at x 160.
            rectangle.X = (int)( animation.mTopLeft.X + animation.mSize.X * mCurrentFrame );
            rectangle.Y = (int)( animation.mTopLeft.Y );

            Vector2 renderCoord = position - cameraPosition;
            if ( mFlipHorizontal )
            {
                mGame.mSpriteBatch.Draw( mAnimData.mSpriteSheet, renderCoord, rectangle, Color.White, 0.0f, new Vector2(), 1.0f, SpriteEffects.FlipHorizontally, 0.0f );
            }
            else
            {
                mGame.mSpriteBatch.Draw( mAnimData.mSpriteSheet, renderCoord, rectangle, Color.White );
            }

            //motion blurring handling
            if ( !mMotionBlurEnabled )
            {
                // When blur is off, one trail frame is dropped per draw, so the trail shrinks away
                // instead of vanishing at once.
                if ( mMotionBlur.Count() > 0 )
                {
                    mMotionBlur.RemoveAt( 0 );
                }
            }
            else
            {
                // A sprite that holds still loses its trail one frame per draw instead of stacking
                // copies in one place.
                if ( mMotionBlur.Count() > 0 && mMotionBlur[mMotionBlur.Count() - 1].mRectangle == rectangle && mMotionBlur[mMotionBlur.Count() - 1].mPosition == position)
                {
                    //have not moved or changed frames, drop the oldest frame
                    mMotionBlur.RemoveAt( 0 );
                }
                else
                {
                    MotionBlurFrame frame = new MotionBlurFrame();
                    frame.mFlipHorizontal = mFlipHorizontal;
                    frame.mRectangle = rectangle;
                    frame.mPosition = position;
                    mMotionBlur.Add( frame );
                    if ( mMotionBlur.Count() > mMaxMotionBlurFrames )
                    {
                        mMotionBlur.RemoveAt( 0 );
                    }
                }
            }
        }

        /// <summary>
        /// Progress the animation
        /// </summary>
        public void Update( float timeStep )
        {
            mTimer += timeStep;
            Animation animation = mAnimData.mAnimations[mCurrentAnimation];
            if ( mTimer >= animation.mFrameDuration )
            {
                // Subtracting keeps any extra time for the next frame, but at most one frame
                // advances per Update, even on a long step.
                mTimer -= animation.mFrameDuration;
                mCurrentFrame++;
                if ( mCurrentFrame >= animation.mNumFrames )
                {
                    if ( animation.mLoop )
                    {
                        mCurrentFrame = 0;
                    }
                    else
                    {
                        // Non-looping animations hold on their last frame.
                        mCurrentFrame = animation.mNumFrames - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the sprite's animation, seeking by name, and resets frame and timer
        /// </summary>
        public void setAnimation( String animationName )
        {
            // Asking for the current animation does nothing, so it keeps playing without a
            // restart. An unknown name also changes nothing.
            if ( animationName != mAnimData.mAnimations[mCurrentAnimation].mName )
            {
                int animationIndex = 0;
                foreach ( Animation a in mAnimData.mAnimations )
                {
                    if ( a.mName == animationName )
                    {
                        mCurrentAnimation = animationIndex;
                        mCurrentFrame = 0;
                        mTimer = 0.0f;
                    }

                    ++animationIndex;
                }
            }
        }
    }
}
