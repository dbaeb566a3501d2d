/*
 * Maps the UserGroup entity onto the "UserGroups" table, with Id as its key and each property on a
 * column of the same name; the constructor does all of the configuration.
 */
using System.Data.Entity.ModelConfiguration;

namespace com.Bliss.Domain.User.Map
{
    public class UserGroupMap : EntityTypeConfiguration<UserGroup>
    {
        public UserGroupMap()
        {
            this.ToTable("UserGroups");
            this.HasKey(g => g.Id);
            // Explicit column names pin each column, so renaming a property leaves its column
            // unchanged.
            this.Property(d => d.Id).HasColumnName("Id");
            this.Property(d => d.GroupId).HasColumnName("GroupId");
            this.Property(d => d.UserId).HasColumnName("UserId");
            this.Property(d => d.Message).HasColumnName("Message");
            this.Property(d => d.Status).HasColumnName("Status");
            this.Property(d => d.JoinDate).HasColumnName("JoinDate");
        }
    }
}
