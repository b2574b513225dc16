/// <summary>
/// Game setup and start calls, plus four event handlers that each take a sender and a data object.
/// </summary>
public interface IGameManager
{
    void StartGame();
    void baslangicAyarlama();
    void SkyBoxAyarla();
    void Olay_CarpismaSkorKutusu(object gonderen, object veri);
    void Olay_CarpismaZiplamaKutusu(object gonderen, object veri);
    void Olay_OyuncuDustu(object gonderen, object veri);
    void Olay_LevelTamamlandi(object gonderen, object veri);
}
