/*
 * Declares the integer codes for farm geography (onshore 0, offshore 1) and for culture types.
 * Each culture value is a distinct power of two, so a bitwise OR of several codes stays
 * unambiguous.
 */
namespace FARM
{
    public enum EnumarationFarmGeography
    {
        fgOnshore = 0,
        fgOffshore = 1
    }

    public enum EnumarationCulture
    {
        ctMussels = 1,
        ctTilapia = 2,
        ctShrimp = 4,
        ctGracilariaBlack = 8,
        ctDepositFeeder = 16,
        ctOysters = 32,
        ctSeaBass = 64,
        ctLitopenaeus = 128,
        ctAshShrimp = 256,
        ctGracilariaHilton = 512,
        ctChlorellaBreadtown = 1024,
        ctChlorellaHolton = 2048,
        ctChlorellaTamiya = 4096,
        ctUlva = 8192
    }
}
