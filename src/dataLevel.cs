/*
 * LitJson-mappable record pairing key k_lel with a string value v_ste.
 */
using LitJson;

public class dataLevel
{
    string k;
    string vs;

    public dataLevel() { }

    public string k_lel { get { return k; } set { k = value; } }
    public string v_ste { get { return vs; } set { vs = value; } }

}
