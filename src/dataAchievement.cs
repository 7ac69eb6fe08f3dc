/*
 * LitJson-mappable record pairing key k_at with a string value v_ste.
 */
using LitJson;

public class dataAchievement
{
    string k;
    string vs;

    public dataAchievement() { }

    public string k_at { get { return k; } set { k = value; } }
    public string v_ste { get { return vs; } set { vs = value; } }

}
