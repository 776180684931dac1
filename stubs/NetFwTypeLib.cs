// Stand-in for NetFwTypeLib, the Windows Firewall COM type library: only the interfaces and members
// that FirewallOperation calls. On Windows the HNetCfg.FwMgr COM server implements them; nothing does here.
namespace NetFwTypeLib
{
    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwProfile
    {
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    public interface INetFwAuthorizedApplications
    {
        void Add(INetFwAuthorizedApplication app);
        void Remove(string imageFileName);
    }

    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        string ProcessImageFileName { get; set; }
        bool Enabled { get; set; }
    }
}
