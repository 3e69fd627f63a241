/*
 * Creates game components by name from a static registry of builders. registerBuilder stores a
 * builder under a name, replacing any earlier one, and buildComponent looks it up, returning null
 * for an unknown name. Each generic builder creates its component type, then runs baseInitialise
 * before componentInitialise with the same arguments.
 */
using System;
using System.Collections.Generic;

namespace ExcruciatingGuitarVoyage
{
    abstract class IBuilder
    {
        public abstract GameComponent build(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject);
    }

    class Builder<T> : IBuilder where T : GameComponent
    {
        public override GameComponent build(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            // Activator.CreateInstance needs T to have a public parameterless constructor,
            // otherwise it throws.
            GameComponent c = (GameComponent)Activator.CreateInstance(typeof(T));
            c.baseInitialise(name, node, gameResource, objectManager, gameObject);
            c.componentInitialise(name, node, gameResource, objectManager, gameObject);
            return c;
        }
    }

    class ComponentBuilder
    {
        static Dictionary<String, IBuilder> m_buildList = new Dictionary<string, IBuilder>();

        public static String registerBuilder(String name, IBuilder builder)
        {
            m_buildList[name] = builder;
            return name;
        }

        public static GameComponent buildComponent(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            IBuilder builder;
            if (!m_buildList.TryGetValue(name, out builder))
            {
                return null;
            }

            return builder.build(name, node, gameResource, objectManager, gameObject);
        }
    }
}
