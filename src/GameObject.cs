/*
 * Builds a game object from a data node: "component" children become components through
 * ComponentBuilder and are filed under their type string. "value" children fill typed lookup maps,
 * and a "name" child sets the tag. Once all children are read, linkup runs on every component, so
 * components can look up siblings that appear later in the data. sendMessage and unregisterAll
 * walk the same component lists, and unregisterAll also empties them.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System.Linq;

namespace ExcruciatingGuitarVoyage
{
	class GameObject
	{
		Dictionary<string, List<GameComponent>> m_componentList = new Dictionary<string, List<GameComponent>>();
		Dictionary<string,float> m_floatMap = new Dictionary<string,float>();
		Dictionary<string,int> m_intMap = new Dictionary<string,int>();
		Dictionary<string,string> m_stringMap = new Dictionary<string,string>();
		string m_name;
		string m_typeName;
		GameObjectManager m_gameRoot;
		bool m_markedForDelete = false;
		
		public GameObject( GameObjectManager gameRoot )
		{
			m_gameRoot = gameRoot;
		}

		public GameObject( DataNode dataNode, GameObjectManager gameRoot, GameResource gameResource )
		{
			m_gameRoot = gameRoot;
			int numOfChildren = dataNode.getNodeCount();
			// The node's own name becomes the type name that GameObjectFinderRadiusName compares
			// against.
			m_typeName = dataNode.getName();
			
			for ( int i = 0; i < numOfChildren; i++ )
			{
				DataNode child = dataNode.getNode( i );
				if ( child.getName() == "component" )
				{
					// The type string picks the builder registered in Game1.LoadContent and is
					// reused as the lookup key, so getComponent("position") finds what was built
					// from type "position".
					GameComponent newComponent = ComponentBuilder.buildComponent( child.getNode( "type" ).getValue(), child, gameResource, gameRoot, this );
					if ( newComponent != null )
					{
						string componentName = child.getNode( "type" ).getValue();
						addComponent( componentName, newComponent );
					}
				}
                else if (child.getName() == "value")
                {
					string type = child.getNode("type").getValue();
					string valString = child.getNode("value").getValue();
					string name = child.getNode("name").getValue();
					if ( type == "float" || type == "double")
					{
						// Invariant culture makes "1.5" parse the same under any locale. Double
						// values are narrowed to float, and a repeated name overwrites the earlier
						// entry.
						m_floatMap[name] = (float)System.Convert.ToDouble(valString, System.Globalization.CultureInfo.InvariantCulture);
					}
					else if ( type == "int" )
					{
                        m_intMap[name] = System.Convert.ToInt32(valString, System.Globalization.CultureInfo.InvariantCulture);
					}
					else if ( type == "string" )
					{
						m_stringMap[name] = valString;
					}
                }
				else if ( child.getName() == "name" )
				{
					m_name = child.getValue();
				}
			}
			
			linkup();
		}
		
		public void addComponent( string typename, GameComponent component )
		{
			if ( m_componentList.Keys.Contains( typename ) == false )
			{
				m_componentList[typename] = new List<GameComponent>();
			}
			// Components of one type keep their data order, which is what index lookups use: index
			// 0 is the first "position" in the data, and 1 the second.
			m_componentList[typename].Add( component );
		}

		protected GameObjectManager getGameRoot()
		{
			return m_gameRoot;
		}
		
		public GameComponent getComponent( string name )
		{
			return getComponent( name, 0 );
		}
		
		public GameComponent getComponent( string name, int index )
		{
			if ( hasComponent( name, index ) )
			{
				return m_componentList[name][index];
			}
			// Absent types, and indices at or past the count, give null rather than throwing.
			return null;
		}
		
		public bool hasComponent( string name, int index )
		{
			return m_componentList.ContainsKey( name ) && m_componentList[name].Count > index;
		}

		public int numOfComponent( string name )
		{
			if ( ! m_componentList.ContainsKey( name ) )
			{
				return 0;
			}
			return m_componentList[name].Count;
		}
		
		public bool hasComponent( string name )
		{
			return m_componentList.ContainsKey( name );
		}

		public void markForDelete()
		{
			m_markedForDelete = true;
		}
		
		public bool isMarkedForDelete()
		{
			return m_markedForDelete;
		}
		
		public void linkup()
		{
			foreach ( List<GameComponent> components in m_componentList.Values )
            {
				foreach ( GameComponent component in components )
				{
                	component.linkup();
				}
            }
		}
		
		public void sendMessage( Message msg )
		{
			foreach ( List<GameComponent> components in m_componentList.Values )
            {
				foreach ( GameComponent component in components )
				{
					component.sendMessage( msg );
				}
            }
		}
		
		public string getTagName()
		{
			return m_name;
		}

		public void setTagName(string name)
		{
			m_name = name;
		}

		public string getTypeName()
		{
			return m_typeName;
		}


		public float getValue( string key, float def )
		{
			//returns def if the variable doesn't exist in the map
			float theValue = def;
			// On a miss, TryGetValue writes default(float) into theValue, so def has to be put
			// back. The overloads choose the map by the type of def: getValue("k", 1) reads the
			// int map, and getValue("k", 1f) reads the float map.
			if ( !m_floatMap.TryGetValue( key, out theValue ) )
			{
				theValue = def;
			}
			return theValue;
		}
		
		public int getValue( string key, int def )
		{
			//returns def if the variable doesn't exist in the map
			int theValue = def;
			if ( !m_intMap.TryGetValue( key, out theValue ) )
			{
				theValue = def;
			}
			return theValue;
		}

		public void setValue( string key, int val )
		{
			m_intMap[key] = val;
		}

		public string getStringValue( string key, string def )
		{
			//returns def if the variable doesn't exist in the map
			string theValue = def;
			if ( !m_stringMap.TryGetValue( key, out theValue ) )
			{
				theValue = def;
			}
			return theValue;
		}
		
		public void unregisterAll()
		{
			foreach ( List<GameComponent> components in m_componentList.Values )
            {
				foreach ( GameComponent component in components )
				{
                	component.unregisterAll();
				}
            }
			// Clearing after unregistering means later getComponent calls return null and
			// sendMessage reaches no component.
			m_componentList.Clear();
		}
	}
}
