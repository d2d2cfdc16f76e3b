namespace Cosmetics.app
{
    public partial class clinics
    {
    }
}
