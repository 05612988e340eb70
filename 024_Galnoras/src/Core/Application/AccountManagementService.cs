using System;

using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core.Application
{
    /// <summary>
    /// Defines the service methods associated with AccountManagement entities.
    /// </summary>
    public class AccountManagementService : IAccountManagementService
    {
        private IAccountService _accountSvc;
        private IBalanceService _balanceSvc;
        private IUserService _userSvc;
        private IUserEmailService _userEmailSvc;
        private IPlanService _planSvc;
        private IRoleService _roleSvc;
        
        /// <summary>
        /// <see cref="AccountManagementService"/> constructor.
        /// </summary>
        /// <param name="accountSvc">A service object to manage the accounts with.</param>
        /// <param name="balanceSvc">A service object to manage the account balances.</param>
        /// <param name="userSvc">A service object to manage the users.</param>
        /// <param name="userEmailSvc">A service object to manage the emails.</param>
        /// <param name="planSvc">A service object to get subscription plans from.</param>
        /// <param name="roleSvc">A service object to roles from.</param>
        public AccountManagementService(IAccountService accountSvc, IBalanceService balanceSvc, IUserService userSvc,
                                        IUserEmailService userEmailSvc, IPlanService planSvc, IRoleService roleSvc)
        {
            _accountSvc = accountSvc;
            _balanceSvc = balanceSvc;
            _userSvc = userSvc;
            _userEmailSvc = userEmailSvc;
            _planSvc = planSvc;
            _roleSvc = roleSvc;
        }

        /// <summary>
        /// Gets the account with the specified ID.
        /// </summary>
        /// <param name="accountId">The ID of the account to get.</param>
        /// <returns>The Account instance.</returns>
        public Account GetAccount(decimal accountId)
        {
            return _accountSvc.GetAccount(accountId);
        }

        /// <summary>
        /// Creates a new account for provided primary user's email and password.
        /// </summary>
        /// <param name="email">The user's email.</param>
        /// <param name="password">The user password.</param>
        /// <param name="planName">Initial account subscription plan.</param>
        /// <returns>An Account instance on success, null otherwise.</returns>
        public Account CreateAccount(string email, string password, string planName = null)
        {
            Account newAccount = null;

            if (String.IsNullOrEmpty(planName))
            {
                try
                {
                    String defaultPlanName = System.Configuration.ConfigurationManager.AppSettings["DefaultPlanName"];
                    planName = String.IsNullOrEmpty(defaultPlanName) ? "GalnoRas.Signature 15.1 Demo" : defaultPlanName;
                }
                catch
                {
                    planName = "GalnoRas.Signature 15.1 Demo";
                }
            }

            Throw.IfNotEqual(_userEmailSvc.IsValid(email), true, typeof (System.ArgumentOutOfRangeException));
            var existingEmail = _userEmailSvc.GetUserEmail(email);
            Throw.IfNotNull(existingEmail, typeof (DuplicateEmailException));

            // account creation steps:
            // 1. get subscription plan
            // 2. create account balance
            // 3. create user and user email records
            // 4. return new account
            try
            {
                var plan = _planSvc.GetPlanByName(planName);
                var balance = new AccountBalance()
                {
                    LastResetDate = DateTime.Now,
                    UsersUsed = 1,
                };
                
                Throw.IfNotEqual(_balanceSvc.AddBalance(balance), true, typeof (System.Exception));
                
                newAccount = new Account()
                {
                    SubscriptionPlanId = plan.Id,
                    AccountBalanceId = balance.Id,
                    PrivateKey = Security.KeyGenerator.Generate(),
                    IsOnTrial = true,
                    MaxUsers = plan.UsersLimit, 
                };

                Throw.IfNotEqual(_accountSvc.AddAccount(newAccount), true, typeof (System.Exception));

                var user = AddAccountUser(newAccount, email, password, true);
                Throw.IfNull(user, typeof(System.Exception));
            }
            catch
            {
                _accountSvc.RemoveAccount(newAccount);
                newAccount = null;
            }
            return newAccount;
        }

        public User AddAccountUser(Account account, string email, string password, bool primary = true )
        {
            var adminRole = _roleSvc.GetAdminRole();

            var user = new User()
            {
                Guid = Security.KeyGenerator.Generate(16),

                AccountId       = account.Id,
                UserName        = email,
                Password        = password,
                VerificationToken = Security.KeyGenerator.Generate(64),
                SignupDate      = DateTime.UtcNow,
                SigninDate      = DateTime.UtcNow,
                SigninCount     = 1,
                IsPrimary       = primary,
            };
            
            if (!_userSvc.AddUser(user))
            {
                return null;
            }
            
            _userSvc.SetUserRoles(user, new [] { adminRole } );

            if (!String.IsNullOrEmpty(email))
            {
                AddUserEmail(user, email, true);
            }

            return user;
        }

        /// <summary>
        /// Add a new account email.
        /// </summary>
        /// <param name="user">User to link the email to.</param>
        /// <param name="email">The new email address.</param>
        /// <param name="primary">Specify if it's a primary account email.</param>
        /// <returns>The new UserEmail on success, null otherwise.</returns>
        public UserEmail AddUserEmail(User user, string email, bool primary)
        {
            Throw.IfNull(user, "user");
            Throw.IfNull(email, "email");
            
            if (primary)
            {
                var oldEmail = _userEmailSvc.GetPrimaryUserEmail(user.Id);
                if (oldEmail != null) 
                {
                    oldEmail.IsPrimary = false;
                    _userEmailSvc.UpdateUserEmail(oldEmail);
                }
            }

            var newEmail = new UserEmail()
            {
                UserId = user.Id,
                Address = email,
                IsPrimary = primary
            };
            
            if (!_userEmailSvc.AddUserEmail(newEmail))
            {
                return null;
            }

            return newEmail;
        }

        public User GetUser(long id) 
        {
            return _userSvc.GetUser(id);
        }

        public User FindUser(string email)
        {
            return _userSvc.GetUser(email);
        }

        /// <summary>
        /// Closes an account with the specified ID.
        /// </summary>
        /// <param name="account">The instance of the Account class.</param>
        /// <returns>true on success, false otherwise.</returns>
        public bool CloseAccount(Account account)
        {
            account.Status = 2;
            return _accountSvc.UpdateAccount(account);
        }

        /// <summary>
        /// Removes the account with the specified ID.
        /// </summary>
        /// <param name="account">The instance of the Account class.</param>
        /// <returns>true on success, false otherwise.</returns>
        public bool RemoveAccount(Account account)
        {
            return _accountSvc.RemoveAccount(account);
        }

        /// <summary>
        /// Removes the user with the specified ID.
        /// </summary>
        /// <param name="user">The instance of the User class.</param>
        /// <returns>true on success, false otherwise.</returns>
        public bool RemoveUser(User user)
        {
            Throw.IfNull(user, "user");

            // remove user's email record from database
            var userEmails = _userEmailSvc.GetUserEmailsByUser(user.Id);
            if (userEmails != null)
            {
                Array.ForEach(userEmails, e => RemoveUserEmail(e));
            }

            return _userSvc.RemoveUser(user);
        }

        /// <summary>
        /// Removes an email for a user.
        /// </summary>
        /// <param name="email">User email to remove</param>
        /// <returns>true on success, false otherwise.</returns>
        public bool RemoveUserEmail(UserEmail email)
        {
            Throw.IfNull(email, "email");
            return _userEmailSvc.RemoveUserEmail(email);
        }

        public bool DisableUser(User user)
        {
            Throw.IfNull(user, "user");

            // remove user's email record from database
            var userEmails = _userEmailSvc.GetUserEmailsByUser(user.Id);
            if (userEmails != null)
            {
                Array.ForEach(userEmails, e => RemoveUserEmail(e));
            }

            user.UserName = Security.KeyGenerator.Generate(10);
            user.Status = 2;

            return _userSvc.UpdateUser(user);
        }

    }
}
