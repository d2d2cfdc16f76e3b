namespace Cosmetics.app
{
    public partial class medicines
    {
    }
}
