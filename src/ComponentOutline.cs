/*
 * Draws polygon outlines loaded from a data file as closed line loops. loadPoints reads the file
 * into one vertex array per polygon, with addPoly applying optional offsets. At render time each
 * loop is transformed by the owning object's locked rotation and position, then drawn with the
 * line tool in the object's current color. Rendering happens on scene layer 2 between linkup and
 * unregisterAll.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

using Box2D.XNA.Contributions.Utilities.ConvexDecomposition;

namespace ExcruciatingGuitarVoyage
{
    class ComponentOutline : GameComponent, IGameRenderable
    {
        ComponentColor m_colorComp;
        ComponentPosition m_position;

        Vector2[][] m_points;

        static void addPoly(DataNode data, Vector2[][] points, int j)
        {
            // Child nodes are counted as vertices, minus any offsetx or offsety nodes. Vertices
            // are then read by index starting at 0, so the vertex nodes must come before the
            // offset nodes.
            int vertCount = data.getNodeCount();
            DataNode offsetxx = data.getNode("offsetx");
            DataNode offsetyy = data.getNode("offsety");
            float offX = (offsetxx != null) ? offsetxx.getValueF() : 0.0f;
            float offY = (offsetyy != null) ? offsetyy.getValueF() : 0.0f;

            if (offsetxx != null)
            {
                vertCount -= 1;
            }
            if (offsetyy != null)
            {
                vertCount -= 1;
            }

            Vector2[] pts = points[j] = new Vector2[vertCount];

            for (int i = 0; i < vertCount; i += 1)
            {
                DataNode vert = data.getNode(i);
                pts[i] = new Vector2(vert.getNode("x").getValueF() + offX,
                    vert.getNode("y").getValueF() + offY);
            }
        }

        public static Vector2[][] loadPoints(DataNode p)
        {
            DataNode pl = DataNodeResource.getDataNode("Content\\Data\\" + p.getValue());
            Vector2[][] points;
            // A file whose first child is named poly holds several polygons, one per child.
            // Otherwise the whole file is a single polygon.
            if (pl.getNode(0).getName() == "poly")
            {
                int polyCount = pl.getNodeCount();
                points = new Vector2[polyCount][];
                for (int j = 0; j < polyCount; j += 1)
                {
                    addPoly(pl.getNode(j), points, j);
                }
            }
            else
            {
                points = new Vector2[1][];
                addPoly(pl, points, 0);
            }
            return points;
        }

        /// <summary>
        /// Transforms every point into world space, draws a segment between each consecutive pair,
        /// then closes the loop from the last point back to the first. Three points give three
        /// segments, and a single point gives one zero-length segment.
        /// </summary>
        public static void renderClosedPath(Vector2[] points, LineTool lt, Color color, Matrix world)
        {
            int numPoints = points.Length;
            Vector3[] tPoints = new Vector3[numPoints];
            for (int i = 0; i < numPoints; i += 1)
            {
                tPoints[i] = Vector3.Transform(new Vector3(points[i],0), world);
            }

            System.Collections.Generic.IEnumerator<Vector3> enumerator = ((System.Collections.Generic.IEnumerable<Vector3>)tPoints).GetEnumerator();
            enumerator.MoveNext();
            float startX = enumerator.Current.X;
            float startY = enumerator.Current.Y;
            float lastX = startX;
            float lastY = startY;
            while (enumerator.MoveNext())
            {
                Vector3 curr = enumerator.Current;
                lt.drawLine(lastX, lastY, curr.X, curr.Y, LineShape.s_lineThickness, color);
                lastX = curr.X;
                lastY = curr.Y;
            }

            lt.drawLine(lastX, lastY, startX, startY, LineShape.s_lineThickness, color);
        }

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_points = loadPoints(node.getNode("points"));
        }

        public override void linkup()
        {
            GameObject go = getRootObject();
            m_colorComp = (ComponentColor)go.getComponent("color");
            m_position = (ComponentPosition)go.getComponent("position");
            getGameResource().getRenderScene().registerRenderable(this, 2);
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, 2);
        }


        public void render(Camera c)
        {
            foreach (Vector2[] arr in m_points)
            {
                // The world matrix is the locked rotation followed by a translation to the locked
                // position, or identity when the object has no position component.
                renderClosedPath(arr, getGameResource().getLineTool(), m_colorComp.getColor(),
                    (m_position != null) ? m_position.getLockRot() * Matrix.CreateTranslation(m_position.getLockPos()) : Matrix.Identity);
            }
        }
    }
}
