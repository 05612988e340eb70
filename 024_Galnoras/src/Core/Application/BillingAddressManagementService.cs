/*
 * Turns free-text country, state and city names into a city record, creating any level that is
 * missing, then saves the address with that city. Each level is looked up inside its parent, so
 * the same state name under two countries gives two states.
 */
using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core.Application
{
    public class BillingAddressManagementService : IBillingAddressManagementService
    {
        private ICountryService _countrySvc = null;
        private IStateService _stateSvc = null;
        private ICityService _citySvc = null;
        private IUserAddressService _userAddressSvc = null;
        
        public BillingAddressManagementService(ICountryService countrySvc, IStateService stateSvc, ICityService citySvc, IUserAddressService addressSvc )
        {
            _countrySvc = countrySvc;
            _stateSvc   = stateSvc;
            _citySvc    = citySvc;
            _userAddressSvc = addressSvc;
        }

        public void SetUserAddress(string country, string state, string city, UserAddress address)
        {
            // The new country's Id is read straight after AddCountry, so the state link depends on
            // that add having set it. The same holds for the state and the city.
            var cy = _countrySvc.GetCountry(country);
            if (cy == null)
            {
                cy = new Country
                {
                    Name = country,
                };
                _countrySvc.AddCountry(cy);
            }

            var st = _stateSvc.GetState(cy.Id, state);
            if (st == null)
            {
                st = new State
                {
                    CountryId = cy.Id,
                    Name = state,
                };
                _stateSvc.AddState(st);
            }

            var cty = _citySvc.GetCity(st.Id, city);
            if (cty == null)
            {
                cty = new City
                {
                    StateId = st.Id,
                    Name = city,
                };
                _citySvc.AddCity(cty);
            }

            address.CityId = cty.Id;

            // An Id above zero marks an existing address to update; zero or below inserts a new
            // one.
            if (address.Id > 0)
            {
                _userAddressSvc.UpdateUserAddress(address);
            }
            else
            {
                _userAddressSvc.AddUserAddress(address);
            }
        }

    }
}
