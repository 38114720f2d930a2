/// <summary>
/// AI tarafindaki skill kimligi; sadece PlayerSkillsAI.DefaultBullet alaninin tipi, hicbir degeri
/// kodda kullanilmiyor.
/// </summary>
public enum BulletTypeAI
{
}
