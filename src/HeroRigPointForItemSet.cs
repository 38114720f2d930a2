/*
 * Holds the hero's transform, plus the head, jaw and two spine transforms that the headers
 * describe as attach points for item objects.
 */
using UnityEngine;

public class HeroRigPointForItemSet : MonoBehaviour
{
    [Header("Kaslar,Biyik, Kas ve Gozluk Takilacak Kisim")]
    [Header("Hero nun Kendisi -> UI da rotate i kontrol edilecek Obje")]
    public Transform HeroTransform;
    [Header("Hero Rig Sisteminde OLusturulacak Item Objesi icin Parent Objeyi Belirle")]
    public Transform headRigPoint;
    [Header("Sakallar in Gelecegi Yer")]
    public Transform JawRigPoint;
    [Header("spine1RigPoint -> Belt Gibi Itemlarin Spawn Noktasi")]
    public Transform spine1RigPoint;
    [Header("spine4RigPoint -> Boyunluk Kismi")]
    public Transform spine4RigPoint;
}
