/*
 * Runs the game on two threads: the XNA loop handles input, window mode and drawing, while
 * ThreadedUpdate advances players, physics, resources and states. LoadContent maps data type
 * strings to component builders, registers the game states and starts the update thread. Update
 * adds elapsed seconds to m_dt under m_dtLock, and the update thread drains that total. Two
 * auto-reset events hand turns between an update pass and a draw, and each wait has a cap so
 * neither side stalls forever. Calling exit() sets s_exiting, which ends the update loop and makes
 * Update call Exit.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;

namespace ExcruciatingGuitarVoyage
{
	public class Game1 : Game
	{
		GraphicsDeviceManager m_graphics;
		SpriteBatch guiSpriteBatch;
		
		StateManager m_stateManager = new StateManager();
		
		GameResource m_resource;
		
		public Game1()
		{
			m_graphics = new GraphicsDeviceManager( this );
			// A windowed default; Initialize replaces it with the display size and switches to
			// full screen.
			m_graphics.PreferredBackBufferWidth = 1280;
			m_graphics.PreferredBackBufferHeight = 720;
			m_graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;
			m_graphics.PreferredBackBufferFormat = SurfaceFormat.Color;
		}
		
		/// <summary>
		/// Runs ThreadedUpdate until s_exiting is set; OnExiting aborts it.
		/// </summary>
		Thread m_updateThread;
		/// <summary>
		/// Both start signalled, so the first wait on each returns at once; being auto-reset, each
		/// Set releases a single wait and then closes again.
		/// </summary>
		EventWaitHandle m_renderDone = new EventWaitHandle( true, EventResetMode.AutoReset );
		EventWaitHandle m_updateDone = new EventWaitHandle( true, EventResetMode.AutoReset );
		/// <summary>
		/// exit() only sets this flag; Exit() itself is called from Update, and the update loop
		/// checks the flag on each pass.
		/// </summary>
		static bool s_exiting = false;
		public static void exit()
		{
			s_exiting = true;
		}
		
		/// <summary>
		/// Seconds of elapsed time not yet simulated: Update adds to it and ThreadedUpdate drains
		/// it.
		/// </summary>
		float m_dt = 0.0f;
		/// <summary>
		/// Taken by both threads around m_dt, so no time is lost between the read and the reset.
		/// </summary>
		object m_dtLock = new object();

        /// <summary>
        /// Has the signature of a GraphicsDeviceManager PreparingDeviceSettings handler and changes
        /// only e.GraphicsDeviceInformation.
        /// </summary>
        private void selectPerfHUD(object sender, PreparingDeviceSettingsEventArgs e)
        {
            // Look for 'PerfHUD' adapter
            // If it is present, override default settings
            foreach (GraphicsAdapter adapter in GraphicsAdapter.Adapters)
            {
                // Lower-casing makes the match case-insensitive, and the break keeps the first
                // matching adapter; with no match the device settings stay as they were.
                if (adapter.Description.ToLowerInvariant().Contains("perfhud"))
                {
                    e.GraphicsDeviceInformation.Adapter = adapter;
                    e.GraphicsDeviceInformation.DeviceType = DeviceType.Reference;
                    break;
                }
            }
        }
		
		/// <summary>
		/// Allows the game to perform any initialization it needs to before starting to run.
		/// This is where it can query for any required services and load any non-graphic
		/// related content.  Calling base.Initialize will enumerate through any components
		/// and initialize them as well.
		/// </summary>
		protected override void Initialize()
		{
			// Uses the current display mode size, so full screen runs at the display's own
			// resolution rather than 1280×720.
			m_graphics.PreferredBackBufferWidth = this.GraphicsDevice.DisplayMode.Width;
			m_graphics.PreferredBackBufferHeight = this.GraphicsDevice.DisplayMode.Height;
			m_graphics.IsFullScreen = true;
			m_graphics.SynchronizeWithVerticalRetrace = true;
			m_graphics.ApplyChanges();
			
			Content.RootDirectory = "Content";
			Windows.ToggleAccessibilityShortcutKeys(false);
			IsFixedTimeStep = false; // we will manually limit the fixed time step in the update.
			base.Initialize();
		}

		protected override void LoadContent()
		{
			m_resource = new GameResource(Content, GraphicsDevice, this, m_stateManager);
			// Each string is the "type" value that a scene's component node must carry. GameObject
			// builds through this table and files the component under the same string, so renaming
			// a key breaks both building and lookups such as getComponent("position").
			ComponentBuilder.registerBuilder("animate", new Builder<ComponentAnimate>());
			ComponentBuilder.registerBuilder("position", new Builder<ComponentPosition>());
			ComponentBuilder.registerBuilder("color", new Builder<ComponentColor>());
			ComponentBuilder.registerBuilder("gradient", new Builder<ComponentGradient>());
			ComponentBuilder.registerBuilder("physics_body", new Builder<ComponentPhysicsBody>());
			ComponentBuilder.registerBuilder("humanoid_physics", new Builder<ComponentHumanoidPhysics>());
			ComponentBuilder.registerBuilder("human_player", new Builder<ComponentHumanPlayer>());
			ComponentBuilder.registerBuilder("particle_manager", new Builder<ComponentParticleManager>());
			ComponentBuilder.registerBuilder("emitter", new Builder<ComponentEmitter>());
			ComponentBuilder.registerBuilder("outline", new Builder<ComponentOutline>());
			ComponentBuilder.registerBuilder("texture", new Builder<ComponentTexture>());
			ComponentBuilder.registerBuilder("sprite", new Builder<ComponentSprite>());
			ComponentBuilder.registerBuilder("camera_controller", new Builder<ComponentCameraController>());
			ComponentBuilder.registerBuilder("environmental_effect", new Builder<ComponentEnvironmentalEffect>());
			ComponentBuilder.registerBuilder("environmental_effect_hit", new Builder<ComponentEnvironmentalEffectHit>());
			ComponentBuilder.registerBuilder("run_script_on_spawn", new Builder<ComponentRunScriptOnSpawn>());
			ComponentBuilder.registerBuilder("trigger_on_electrify", new Builder<ComponentTriggerOnElectrify>());
			ComponentBuilder.registerBuilder("wire", new Builder<ComponentWire>());
			ComponentBuilder.registerBuilder("move_on_trigger", new Builder<ComponentMoveOnTrigger>());
			ComponentBuilder.registerBuilder("run_script_on_touch", new Builder<ComponentRunScriptOnTouch>());
			ComponentBuilder.registerBuilder("objective_list", new Builder<ComponentObjectiveList>());
			ComponentBuilder.registerBuilder("light_map", new Builder<ComponentLightMap>());
			ComponentBuilder.registerBuilder("rotate_on_trigger", new Builder<ComponentRotateOnTrigger>());
			ComponentBuilder.registerBuilder("burnable", new Builder<ComponentBurnable>());
			ComponentBuilder.registerBuilder("delayed_destroy_on_trigger", new Builder<ComponentDelayedDestroyOnTrigger>());
			ComponentBuilder.registerBuilder("alpha", new Builder<ComponentAlpha>());
			ComponentBuilder.registerBuilder("lever", new Builder<ComponentLever>());
			ComponentBuilder.registerBuilder("valve", new Builder<ComponentValve>());
			ComponentBuilder.registerBuilder("action_user", new Builder<ComponentActionUser>());
			ComponentBuilder.registerBuilder("color_on_trigger", new Builder<ComponentColorOnTrigger>());
			ComponentBuilder.registerBuilder("run_script_on_trigger", new Builder<ComponentRunScriptOnTrigger>());
			ComponentBuilder.registerBuilder("lifetime_sound", new Builder<ComponentLifetimeSound>());
			ComponentBuilder.registerBuilder("destroyed_sound", new Builder<ComponentDestroyedSound>());
			ComponentBuilder.registerBuilder("spawn_on_touch", new Builder<ComponentSpawnOnTouch>());
			ComponentBuilder.registerBuilder("respawn", new Builder<ComponentRespawn>());
			ComponentBuilder.registerBuilder("band_effect", new Builder<ComponentBandEffect>());
			ComponentBuilder.registerBuilder("light_can", new Builder<ComponentLightCan>());
			ComponentBuilder.registerBuilder("shake_destroy", new Builder<ComponentShakeDestroy>());
			ComponentBuilder.registerBuilder("ladder", new Builder<ComponentLadder>());
			ComponentBuilder.registerBuilder("talkable", new Builder<ComponentTalkable>());
			ComponentBuilder.registerBuilder("ai_walk", new Builder<ComponentAIWalk>());
			ComponentBuilder.registerBuilder("context_script", new Builder<ComponentContextScript>());
			ComponentBuilder.registerBuilder("area_script", new Builder<ComponentAreaScript>());
			ComponentBuilder.registerBuilder("light_flash", new Builder<ComponentLightFlash>());
			ComponentBuilder.registerBuilder("sequencer", new Builder<ComponentSequencer>());
			ComponentBuilder.registerBuilder("decision_select", new Builder<ComponentDecisionSelect>());
			ComponentBuilder.registerBuilder("helicopter", new Builder<ComponentHelicopter>());
			ComponentBuilder.registerBuilder("fidget", new Builder<ComponentFidget>());
			ComponentBuilder.registerBuilder("fade_in_out", new Builder<ComponentFadeInOut>());
			ComponentBuilder.registerBuilder("holdable", new Builder<ComponentHoldable>());
			ComponentBuilder.registerBuilder("run_script_on_fire", new Builder<ComponentRunScriptOnFire>());
			ComponentBuilder.registerBuilder("inventory_display", new Builder<ComponentInventoryDisplay>());
			ComponentBuilder.registerBuilder("mine_track", new Builder<ComponentMineTrack>());
			ComponentBuilder.registerBuilder("mine_cart", new Builder<ComponentMineCart>());
			ComponentBuilder.registerBuilder("beam", new Builder<ComponentBeam>());
			ComponentBuilder.registerBuilder("quiz_spinner", new Builder<ComponentQuizSpinner>());
			ComponentBuilder.registerBuilder("torch", new Builder<ComponentTorch>());
			ComponentBuilder.registerBuilder("fly_to_node", new Builder<ComponentFlyToNode>());
			ComponentBuilder.registerBuilder("pop_on_screen", new Builder<ComponentPopOnScreen>());
			ComponentBuilder.registerBuilder("lift", new Builder<ComponentLift>());
			ComponentBuilder.registerBuilder("fireball", new Builder<ComponentFireball>());
			ComponentBuilder.registerBuilder("tether", new Builder<ComponentTether>());
			ComponentBuilder.registerBuilder("tv_screen", new Builder<ComponentTVScreen>());
			ComponentBuilder.registerBuilder("credit_scroller", new Builder<ComponentCreditScroller>());
			ComponentBuilder.registerBuilder("anim_on_hint", new Builder<ComponentAnimOnHint>());
			ComponentBuilder.registerBuilder("linear_move", new Builder<ComponentLinearMove>());
			ComponentBuilder.registerBuilder("ai_climb_ladder", new Builder<ComponentAIClimbLadder>());
			ComponentBuilder.registerBuilder("song_subtitles", new Builder<ComponentSongSubtitles>());
			
			m_stateManager.addState( new StateInitialLoad( m_resource ) );
			m_stateManager.addState( new StateLoadLevel( m_resource ) );
			m_stateManager.addState( new StateInGame( m_resource ) );
			m_stateManager.addState( new StateMainMenu( m_resource ) );
			// StateUnloadLevel is registered twice with different string pairs, and StateUpgrade
			// likewise twice with true and false.
			m_stateManager.addState( new StateUnloadLevel( m_resource, "unload_level", "load_level" ) );
			m_stateManager.addState( new StateUnloadLevel( m_resource, "unload_level_to_menu", "main_menu" ) );
			m_stateManager.addState( new StatePause( m_resource ) );
			m_stateManager.addState( new StateSplasher( m_resource ) );
			m_stateManager.addState( new StateUpgrade( m_resource, true ) );
			m_stateManager.addState( new StateUpgrade( m_resource, false ) );
			m_stateManager.addState( new StateWWLogin( m_resource ) );
			m_stateManager.addState( new StateWWCreate( m_resource ) );
			m_stateManager.start( "splasher" );
			

			// The thread starts before the precache and settings below. Until Update first adds
			// time, m_dt stays 0, so its loop only waits and signals without updating anything.
			m_updateThread = new Thread(ThreadedUpdate);
			m_updateThread.Start();


            guiSpriteBatch = new SpriteBatch(GraphicsDevice);
			
			GlobalPrecache.precache (m_resource,"Content\\precache\\precache.xml");
			ControlInfo.initialiseDictionary();
			
			// Any cue still playing is stopped before the drone starts, and the drone's cue then
			// replaces it in m_musicCue.
			if ( m_resource.m_musicCue != null )
            {
				if ( m_resource.m_musicCue.IsPlaying )
				{
                	m_resource.m_musicCue.Stop( AudioStopOptions.AsAuthored );
				}
            }       
            m_resource.m_musicCue = m_resource.getAudioManager().playAndDispose( "horrordrone" );

			m_resource.loadSettings();
		}
		
		/// <summary>
		/// Clears the accessibility shortcut toggle again on exit and stops the update thread
		/// before closing the getPelveNor resource, so no update runs against it after it closes.
		/// </summary>
		protected override void OnExiting( object sender, EventArgs args )
		{
			Windows.ToggleAccessibilityShortcutKeys(false);
			m_updateThread.Abort();
			m_resource.getPelveNor().close();
		}

		protected override void UnloadContent()
		{
		}

		protected override void Update( GameTime gameTime )
		{
			lock ( m_dtLock )
			{
				// Adds the smaller of real and game elapsed time, in seconds. Adding rather than
				// assigning keeps time from frames the update thread has not yet consumed; for
				// example, two 16 ms frames give a dt of 0.032.
				m_dt += (float)Math.Min( gameTime.ElapsedRealTime.TotalMilliseconds / 1000.0, gameTime.ElapsedGameTime.TotalMilliseconds / 1000.0 );
			}
			base.Update(gameTime);

			// A true result from updateKeyboard requests a switch between full screen and windowed
			// mode.
			bool toggleFullscreen = m_resource.getPlayerManager().updateKeyboard();
			if ( toggleFullscreen )
			{
				m_graphics.IsFullScreen = !m_graphics.IsFullScreen;
				if ( m_graphics.IsFullScreen == false )
				{
					// Windowed mode drops to 1280×720 only when the display is at least that
					// large; otherwise the back buffer keeps its previous preferred size.
					if ( GraphicsDevice.DisplayMode.Width >= 1280 && GraphicsDevice.DisplayMode.Height >= 720 )
					{
						m_graphics.PreferredBackBufferWidth = 1280;
						m_graphics.PreferredBackBufferHeight = 720;
					}
				}
				else
				{
					m_graphics.PreferredBackBufferWidth = GraphicsDevice.DisplayMode.Width;
					m_graphics.PreferredBackBufferHeight = GraphicsDevice.DisplayMode.Height;
				}
				m_graphics.ApplyChanges();
				// The back buffer size may have changed, so the post-process target is rebuilt
				// after ApplyChanges.
				m_resource.getPostProcess().resetBackBufferTarg();
			}

			if ( s_exiting )
			{
				Exit();
			}
		}
		
		public void ThreadedUpdate()
		{
			int threadID = Thread.CurrentThread.ManagedThreadId;
			while ( s_exiting == false )
			{
				//limit the fixed time step.
				m_renderDone.WaitOne( 0x64, false );

				// With no accumulated time the pass does nothing. Otherwise the read and the reset
				// happen together under the lock, so seconds added by Update in between are not
				// lost.
				if ( m_dt != 0.0f )
				{
					float dt;
					lock ( m_dtLock )
					{
						dt = m_dt;
						m_dt = 0.0f;
					}
					
					m_resource.getPlayerManager().update( dt );
					m_resource.physUpdate( dt );
					m_resource.update( dt );
					m_stateManager.update( dt );
				}
				// Signalled on every pass, even when there is no time to apply, so Draw is not
				// held up.
				m_updateDone.Set();
			}
		}

		protected override void Draw( GameTime gameTime )
		{
			// Waits for an update pass with the same 0x64 millisecond cap, then signals renderDone
			// after rendering so the next pass can start. The two threads mostly alternate, but
			// either one goes on alone when its wait times out.
			m_updateDone.WaitOne( 0x64, false );
			GraphicsDevice.Clear( Microsoft.Xna.Framework.Graphics.Color.Black );
			m_resource.render();
			m_renderDone.Set();
			base.Draw( gameTime );
		}
	}
}
