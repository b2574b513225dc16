using UnityEngine;

public struct KutuItemBilgi
{
    public KutuItemTipi tip;
    public string isimBase;
    public string isim;
    public int id;//id itemlerden alinan item id si ama kutu bp olunca id gecmiyor. hata olmasin diye kaldirmadim.
    public int bp;
    public Sprite resim;//item resmi hangi itenm ise.
}
