/*
 * Turns drag data into text, with a fallback representation available.
 */
namespace ElriVel
{
    public interface IDragAndDropoIPC
    {
        string RepresentRawData(string raw);

        string RepresentRawData();

        IDragAndDropoIPC Alternative { get; }
    }
}
