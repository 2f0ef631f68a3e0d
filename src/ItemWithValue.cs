/*
 * Item that carries an integer Value, 1 unless set in the inspector.
 */
using UnityEngine;

public class ItemWithValue : Item {
    public int Value = 1;//池子的值
}
