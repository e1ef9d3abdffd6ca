/*
 * Data holder with public fields; the constructor creates an empty renkKodlari list so callers can
 * add to it at once.
 */
using System.Collections.Generic;

public class Offer
{
    public string objeninIsmi;

    public string markaAdi;

    public string model;

    public string aciklamasi;

    public float birimFiyat;

    public List<string> renkKodlari;

    public int adet;

    public float tutar;

    public Offer()
    {
        renkKodlari = new List<string>();
    }
}
