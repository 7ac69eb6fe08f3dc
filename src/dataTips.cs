/*
 * LitJson-mappable record pairing key k_lel with an integer value v_tips.
 */
using LitJson;

public class dataTips
{
    string k;
    int st;

    public dataTips() { }

    public string k_lel { get { return k; } set { k = value; } }
    public int v_tips { get { return st; } set { st = value; } }

}
