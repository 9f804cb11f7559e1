public class AutoHeroDeadInfo
{
    public AUTO_HERO auto_hero;
    public int hero_count;
}
