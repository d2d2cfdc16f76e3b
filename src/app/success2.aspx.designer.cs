namespace Cosmetics.app
{
    public partial class success2
    {
    }
}
