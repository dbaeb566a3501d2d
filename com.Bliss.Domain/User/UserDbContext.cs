/*
 * Entity Framework context over users, groups, roles and the rows that link users to groups.
 * OnModelCreating maps the link entities UserGroup and UserRole to both of their ends. It turns
 * off cascade delete on every one of these links, so removing a user, group or role never deletes
 * its membership or role rows by cascade.
 */
using System.Data.Entity;

namespace com.Bliss.Domain.User
{
    class UserDbContext : DbContext
    {
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<Role> Roles { get; set; }
        public DbSet<UserGroup> UserGroups { get; set; }

        /// <summary>
        /// The string is passed to DbContext as a name or connection string, which Entity Framework
        /// resolves from configuration.
        /// </summary>
        public UserDbContext()
            : base("BlissConString")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The rules in Map.UserGroupMap are registered alongside the fluent relationships
            // configured for UserGroup just below.
            modelBuilder.Configurations.Add(new Map.UserGroupMap());

            // Every UserGroup row needs a User and a Group. The empty WithMany() leaves the
            // inverse side without a navigation property here.
            modelBuilder.Entity<UserGroup>()
               .HasRequired(u => u.User)
               .WithMany()
               .HasForeignKey(u => u.UserId)
               .WillCascadeOnDelete(false);

            modelBuilder.Entity<UserGroup>()
               .HasRequired(g => g.Group)
               .WithMany()
               .HasForeignKey(g => g.GroupId)
               .WillCascadeOnDelete(false);

            // User and Group also expose UserGroups collections keyed on the same UserId and
            // GroupId columns. These are mapped as optional relationships, separately from the
            // required ones above.
            modelBuilder.Entity<User>()
                .HasMany(ug => ug.UserGroups)
                .WithOptional()
                .HasForeignKey(ug => ug.UserId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Group>()
                .HasMany(ug => ug.UserGroups)
                .WithOptional()
                .HasForeignKey(ug => ug.GroupId)
                .WillCascadeOnDelete(false);

            // UserRole follows the same pattern. It has a required User and Role with cascade
            // delete off, and the optional UserRoles collections on User and Role are mapped
            // below.
            modelBuilder.Entity<UserRole>()
                .HasRequired(u => u.User)
                .WithMany()
                .HasForeignKey(u => u.UserId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<UserRole>()
                .HasRequired(r => r.Role)
                .WithMany()
                .HasForeignKey(r => r.RoleId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<User>()
                .HasMany(ur => ur.UserRoles)
                .WithOptional()
                .HasForeignKey(ur => ur.UserId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Role>()
                .HasMany(ur => ur.UserRoles)
                .WithOptional()
                .HasForeignKey(ur => ur.RoleId)
                .WillCascadeOnDelete(false);
        }
    }
}
