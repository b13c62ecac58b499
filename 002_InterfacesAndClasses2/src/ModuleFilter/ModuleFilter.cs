/*
 * Defines module categories and the interface through which a module reports its category and
 * title.
 */
namespace InterfacesAndClasses2.ModuleFilter
{
    public enum IModuleType
    {
        Relais,
        Switch,
        Shutter,
        Dimmer,
        Director,
        Meteo,
        Detector,
        Indicator,
        Alarm,
        Meter,
        Other
    }

    public interface IModule
    {
        IModuleType GetModuleType();
        string GetModuleTitle();
    }



}
