/*
 * Data component: a ship's four stats, price, name and tunnel texture.
 */
using UnityEngine;

public class ShipStats : MonoBehaviour {

    public float power;
    public float agility;
    public float speed;
    public float weigth;
    public int price;
    public string shipName;
    public Texture tunelTexture;
}
