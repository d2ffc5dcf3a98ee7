/*
 * Empty class: declares no fields, properties or methods.
 */
namespace BusMapProject.BUS.DataTransferObject
{
    public class BusRouteDTO
    {
    }
}
