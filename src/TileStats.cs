/*
 * Tile data: name is also the ownership key, plus price and texture.
 */
using UnityEngine;

public class TileStats : MonoBehaviour {

    public string tileName;
    public int price;
    public Texture myTexture;
}
