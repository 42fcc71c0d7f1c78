/*
 * Contract for an object that creates and destroys a typed designer and holds its designer data.
 */
namespace RENVOTEC.Crawler.API.Designers
{
    public interface IDesigner<T>
    {
        void CreateDesigner();
        void DestroyDesigner();

        Designer<T> Designer { get; }

        DesignerData DesignerData { get; set; }
    }
}
