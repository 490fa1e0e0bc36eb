/*
 * Lists four named texture entries, from play at zero to b_share.
 */
using UnityEngine;

public enum MyTextures
{
    play,
    t_share,
    f_share,
    b_share
}
