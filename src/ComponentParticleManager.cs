using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace ExcruciatingGuitarVoyage
{
	struct Particle
	{
		private bool m_alive;
		private Vector2 m_position;
		private float m_length;
		private float m_angle;
		private float m_angVel;
		private float m_life;
		private Vector2 m_vel;
		private Color m_color;
		private float m_fadeLife;
		private Texture2D m_texture;
		private Vector2 m_acc;

		public Particle(Vector2 posA, Vector2 posB, float life, float fadeLife, Vector2 vel, float angVel, Color color, Texture2D texture, Vector2 acc)
		{
			// Alive upon spawn
			m_alive = true;
			m_color = color;

			// Store position as the world midpoint of the particle
			m_position = (posA + posB) * .5f;

			// Store the direction and angle deduced from the two points
			Vector2 diff = posB - posA;
			// A zero-length particle keeps a zero direction, and Atan2(0, 0) gives an angle of 0.
			m_length = diff.Length();
			if (diff.Length() > 0)
				diff.Normalize();
			// The angle of the direction is all that is kept; render rebuilds both end points from
			// the midpoint, this angle and half the length.
			m_angle = (float)Math.Atan2(diff.Y, diff.X);

			// Store lifetime, total lifetime, fade time, etc.
			m_life = life;
			m_fadeLife = fadeLife;
			
			m_vel = vel;
			m_angVel = angVel;
			m_texture = texture;
			m_acc = acc;
		}

		public bool isAlive()
		{
			return m_alive;
		}

		public void kill()
		{
			m_alive = false;
		}

		public float getLife()
		{
			return m_life;
		}

		public float getFadeLife()
		{
			return m_fadeLife;
		}

		public float getAngle()
		{
			return m_angle;
		}

		public Vector2 getPos()
		{
			return m_position;
		}

		public float getLength()
		{
			return m_length;
		}

		public Color getColor()
		{
			return m_color;
		}

		public void update(float dt)
		{
			// Update position and angular position
			m_position += m_vel * dt;
			m_angle += m_angVel * dt;

			// Count down lifetime
			m_life -= dt;

			// Apply acceleration accrued to velocity
			m_vel += m_acc * dt;
		}

		public Texture2D getTexture()
		{
			return m_texture;
		}
	}

    class ComponentParticleManager : GameComponent, IGameRenderable, IGameUpdateable
    {
        public const float s_lineThickness = 12.0f;
        public const int s_maxVisible = 2048; // Maximum number of particles kept at a time
		/// <summary>
		/// Fixed ring of slots; once full, new particles overwrite the oldest slots whether or not
		/// they are still alive.
		/// </summary>
		private Particle[] m_particles = new Particle[s_maxVisible];
		private int m_nextParticleIndex;
		private Random m_random = new Random();
		
		public override void componentInitialise(string name, DataNode node, GameResource gameResource, 
            GameObjectManager objectManager, GameObject gameObject)
        {
			// Register with update manager, and with render manager for the line pass and textured pass
			getGameResource().getUpdateManager().addUpdatable(this);
			// Pass 2 draws untextured particles as lines and pass 4 draws textured ones, chosen in
			// render by the current pass.
			getGameResource().getRenderScene().registerRenderable(this, 2);
			getGameResource().getRenderScene().registerRenderable(this, 4);
        }

        public override void unregisterAll()
        {
			// Kill all particles
			for (int i = 0; i < s_maxVisible; i++)
			{
				if (m_particles[i].isAlive())
					m_particles[i].kill();
			}

			// Unregister from render manager
			getGameResource().getUpdateManager().removeUpdatable(this);
			getGameResource().getRenderScene().deregisterRenderable(this, 2);
			getGameResource().getRenderScene().deregisterRenderable(this, 4);
        }

		public void addParticle(Vector2 posA, Vector2 posB, float life, float fadeLife, Vector2 vel, float angVel, Color color, Texture2D texture, Vector2 acc)
		{
			// Create a new particle with the given attributes
			m_particles[m_nextParticleIndex] = new Particle(posA, posB, life, fadeLife, vel, angVel, color, texture, acc);

			// Increment and wrap around
			m_nextParticleIndex++;
			if (m_nextParticleIndex == s_maxVisible)
				m_nextParticleIndex = 0;
		}

		public void update(float dt)
		{

			// Update all the particles
			for (int i = 0; i < s_maxVisible; i++)
			{
				if (m_particles[i].isAlive())
				{
					// Update particle
					m_particles[i].update(dt);

					// Check for death
					if (m_particles[i].getLife() < 0.0f)
						m_particles[i].kill();
				}
			}
		}

		public Vector2 getRandVelocity(Vector2 maxVel)
		{
			// Return a random velocity with the maximum components indicated
			return new Vector2(m_random.Next(-1000, 1000) * maxVel.X / 1000.0f, m_random.Next(-1000, 1000) * maxVel.Y / 1000.0f);
		}

		public float getRandAngularVelocity(float maxAngularVel)
		{
			// Return a random angular velocity with the given max value
			float dRand = (float)m_random.NextDouble();
			// Maps [0, 1) onto [-max, max).
			return (dRand * 2.0f - 1.0f) * maxAngularVel;
		}

		public void render(Camera c)
		{
			// Draw a line for each particle
			LineTool lineTool = getGameResource().getLineTool();
			float ang, dist, diffX, diffY, xCenter, yCenter;
			Vector2 renderPos;
			byte alpha;
			Color fadeColor;

			// foreach copies each struct, which is fine here since render only reads.
			foreach (Particle p in m_particles)
			{
				if (p.isAlive())
				{
					ang = p.getAngle();
					dist = p.getLength() * .5f;
					diffX = (float)Math.Cos(ang) * dist;
					diffY = (float)Math.Sin(ang) * dist;
					renderPos = p.getPos();
					xCenter = renderPos.X;
					yCenter = renderPos.Y;

					// Determine what fading step we're at and calculate a color
					alpha = (byte)MathHelper.Min(((p.getLife() / p.getFadeLife()) * 255.0f), 255.0f);
					fadeColor = new Color(p.getColor(), alpha);

					if (getGameResource().getRenderScene().m_currentPass == 2)
					{
						// Draw line
						if (p.getTexture() == null)
							lineTool.drawLine(xCenter - diffX, yCenter - diffY, xCenter + diffX, yCenter + diffY, s_lineThickness, fadeColor);
					}
					else
					{
						// Draw textured particle if specified
						if (p.getTexture() != null)
							getGameResource().drawSquare(renderPos, ang, dist, c, p.getTexture(), fadeColor);
					}
				}

			}
		}
	} // class
}
