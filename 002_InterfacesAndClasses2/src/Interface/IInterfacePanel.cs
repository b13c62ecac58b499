namespace InterfacesAndClasses2.Interface
{
    /// <summary>
    /// Panels implement Stop so their owner can end background work when closing.
    /// </summary>
    public interface IInterfacePanel
    {
        /// <summary>
        /// This function should ramaine blank, but this interface can be used to close a workertread as example.
        /// </summary>
        void Stop();
    }
}
