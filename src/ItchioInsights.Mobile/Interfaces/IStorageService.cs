/*
 * Contract for keyed storage of class objects; Load reports success and returns data via out.
 */
namespace ItchioInsights.Interfaces;

public interface IStorageService
{
    void Save<T>(string key, T data) where T : class;
    bool Load<T>(string key, out T data) where T : class;
    bool Contains(string key);
    bool Remove(string key);
}
