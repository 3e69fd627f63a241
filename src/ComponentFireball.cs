namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// A fire projectile: moves like linear_move, and on contact sets what it hit on fire and
    /// destroys itself.
    /// </summary>
    class ComponentFireball : ComponentLinearMove
    {
        public override void sendMessage(Message msg)
        {
            if (msg is MessageContact && !getRootObject().isMarkedForDelete())
            {
                GameObject other = (GameObject)((MessageContact)msg).getOther();
                other.sendMessage(new MessageEnvironmental(ComponentEnvironmentalEffect.State.eFire, getRootObject(), false));
                // Sent before the delete mark, because the destroyed handlers skip marked objects.
                getRootObject().sendMessage(new MessageDestroyed());
                getRootObject().markForDelete();
            }
        }
    }
}
