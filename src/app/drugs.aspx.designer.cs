namespace Cosmetics.app
{
    public partial class drugs
    {
    }
}
